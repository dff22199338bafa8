/*
 * Runs one HTTP request per instance through Unity's WWW, with optional queueing, timeout-based
 * retries and faked responses. Callers configure the URL, method, params, headers, binary data and
 * authentication first, then call Call, which either sends at once or adds the service to a static
 * FIFO queue that lets only one queued service send at a time. ActualCall builds the URL or form
 * for each attempt, creates the WWW and a RESTResponseData wrapper, and subscribes a per-frame
 * monitor that watches for completion, errors and stalled progress. HandleResponse then picks a
 * retry, failure or success, runs the subclass hooks, raises the matching event and disposes the
 * service. RESTResponseData either reads from the live WWW or holds values that the
 * forced-response hooks fill in, and RESTQueueLifeCycle tears the static queue down when it is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Altetia.Core;
using Altetia.DelayedExecution;
using Altetia.Util;
using UnityEngine;

namespace Altetia.Net {
    /// <summary>
    /// An instance serves a single request: HandleSuccess and HandleFailure both dispose it, so
    /// each new request needs a new instance.
    /// </summary>
    public class RESTService : KAbstractDisposable {
        /// <summary>
        /// Instance initializers copy the GLOBAL_ values when the object is built, so changing a
        /// global later affects only services constructed afterwards.
        /// </summary>
        private RESTResponseOverrideBehaviour m_OverrideBehaviour = GLOBAL_OVERRIDE_BEHAVIOUR;

        public static RESTResponseOverrideBehaviour GLOBAL_OVERRIDE_BEHAVIOUR = RESTResponseOverrideBehaviour.NORMAL;
        /// <summary>
        /// Counts total sends, not extra retries: Call sets m_Attempts to 1 and a retry happens
        /// only while m_Attempts &lt; m_MaxAttempts, so with 3 a request is sent at most three
        /// times.
        /// </summary>
        public static int GLOBAL_MAX_RETRIES = 3;
        /// <summary>
        /// Delay between a timed-out attempt and the next send.
        /// </summary>
        public static float GLOBAL_RETRY_TIMEOUT_SECONDS = 0.5f;
        /// <summary>
        /// Measured from the last rise in upload or download progress, not from the start of the
        /// request.
        /// </summary>
        public static float GLOBAL_TIMEOUT_SECONDS = 20f;
        private const string REQUEST_HEADER_AUTHORIZATION = "Authorization";
        private const string REQUEST_HEADER_VALUE_AUTHORIZATION_BASIC = "Basic ";
        private int m_MaxAttempts = GLOBAL_MAX_RETRIES;
        private string m_URL;
        /// <summary>
        /// The URL actually requested, rebuilt from m_URL on every attempt with the cache buster
        /// and, for GET, the query params appended.
        /// </summary>
        private string m_InternalURL;
        private int m_Attempts;
        /// <summary>
        /// Set true in ActualCall and false in HandleResponse; the setters and Add methods throw
        /// while it is true. It is false during the wait before a retry.
        /// </summary>
        private bool m_IsCalling;
        private bool m_ShouldUseCacheBusting;
        private float m_TimeoutSeconds = GLOBAL_TIMEOUT_SECONDS;
        private float m_RetryTimeoutSeconds = GLOBAL_RETRY_TIMEOUT_SECONDS;
        private RESTAuthenticationVO m_Authentication;
        private RESTRequestMethod m_RequestMethod;
        /// <summary>
        /// realtimeSinceStartup value that the timeout is counted from; each rise in progress moves
        /// it forward.
        /// </summary>
        private float m_TimeoutStartTime;
        /// <summary>
        /// Highest progress seen in this attempt; only a strictly higher value restarts the timeout
        /// clock.
        /// </summary>
        private float m_TimeoutDownloadProgress;
        private float m_TimeoutUploadProgress;
        private float m_TimeoutElapsedTime;
        private WWW m_WWW;
        private RESTResponseData m_ResponseData;
        private Dictionary<string, string> m_Params; // k/v
        private Dictionary<string, string> m_RequestHeaders; // k/v
        private Dictionary<string, RESTBinaryDataVO> m_BinaryData;
        private Dictionary<string, string> m_ResponseHeaders; // k/v
        /// <summary>
        /// Supplies the per-frame OnUpdate used for monitoring and the CallLaterSeconds scheduling
        /// used for retries and forced responses.
        /// </summary>
        private UpdateHandle m_UpdateHandle;
        /// <summary>
        /// Assigned only when a received response carries the STATUS header; otherwise it keeps its
        /// previous value, starting at 0.
        /// </summary>
        private int m_StatusCode;
        /// <summary>
        /// Holds the most recent error, timeout or response log line written by the Log methods.
        /// </summary>
        private string m_DebugLog;

        /// <summary>
        /// Response header holding the status line, which is split on spaces with the second token
        /// parsed, so "HTTP/1.1 404 Not Found" yields 404.
        /// </summary>
        private const string RESPONSE_HEADER_STATUS = "STATUS";
        private static readonly char[] RESPONSE_HEADER_STATUS_SPLIT_CHAR = new char[] { ' ' };

        /// <summary>
        /// Shared by all instances; created lazily by CreateQueue and set to null by DisposeQueue.
        /// </summary>
        private static Queue<RESTService> sz_PendingServices;
        /// <summary>
        /// The one queued service currently sending or waiting for a retry; null when the slot is
        /// free.
        /// </summary>
        private static RESTService sz_ActiveQueuedService;
        private static RESTQueueLifeCycle sz_RESTQueueLifeCycle;

        private const string CACHE_BUSTER_KEY = "cb";
        /// <summary>
        /// Shared counter sent as the "cb" query value and incremented after each use, so
        /// cache-busted sends in one process get 0, 1, 2 and so on.
        /// </summary>
        private static uint CACHE_BUSTER;

        /// <summary>
        /// IDs of scheduled delayed calls, kept so that scheduling a new one first cancels any that
        /// is still pending.
        /// </summary>
        private uint m_OverrideDelayID;
        private uint m_RetryDelayID;

        public event EventHandler<RESTServiceEventArgs> OnSuccess;
        public event EventHandler<RESTServiceEventArgs> OnFailure;
        public event EventHandler<RESTServiceEventArgs> OnProgress;
        
        private bool m_ShouldUseQueue;
        /// <summary>
        /// True once the WWW has finished or errored, or a forced response has been set up; false
        /// means HandleResponse treats the attempt as a timeout.
        /// </summary>
        private bool m_DidReceiveResponse;

        public RESTService() {
            m_ShouldUseQueue = true;

            m_Params = new Dictionary<string, string>();
            m_RequestHeaders = new Dictionary<string, string>();
            m_BinaryData = new Dictionary<string, RESTBinaryDataVO>();

            // The handle is created in the constructor and released in DisposeSelf.
            m_UpdateHandle = UpdateHandle.Create(ToString());
        }

        #region Queueing
        private static void QueueCall(RESTService _service) {
            // Builds the queue and its GameObject on the first queued call, and again after
            // DisposeQueue has cleared them.
            CreateQueue();

            // These handlers, or disposing the active service, free the active slot. A queued
            // service that never raises either event and is never disposed would block every
            // later queued call.
            _service.OnSuccess += HandleServiceOnSuccess;
            _service.OnFailure += HandleServiceOnFailure;

            // Enqueues the service and tries to start it; if another queued service holds the
            // slot, it waits.
            sz_PendingServices.Enqueue(_service);
            CheckPendingQueue();
        }

        private static void CheckPendingQueue() {
            // Only one queued service is in flight at a time. The next one starts only once the
            // active slot is cleared by a success or failure handler, or by disposing the active
            // service.
            if (sz_PendingServices == null || sz_ActiveQueuedService != null || sz_PendingServices.Count <= 0) { return; }

            // The dequeued service takes the slot before it sends, so nested calls to
            // CheckPendingQueue start nothing until the slot is cleared.
            sz_ActiveQueuedService = sz_PendingServices.Dequeue();
            sz_ActiveQueuedService.ActualCall();
        }

        private static void HandleServiceOnSuccess(object _sender, RESTServiceEventArgs _args) {
            // Detaches itself so the handler stays attached for only one queued call.
            _args.Service.OnSuccess -= HandleServiceOnSuccess;

            // A listener that disposed the service has already handed the slot on.
            if (sz_ActiveQueuedService == _args.Service) { sz_ActiveQueuedService = null; }
            CheckPendingQueue();
        }

        private static void HandleServiceOnFailure(object _sender, RESTServiceEventArgs _args) {
            _args.Service.OnFailure -= HandleServiceOnFailure;

            // A listener that disposed the service has already handed the slot on.
            if (sz_ActiveQueuedService == _args.Service) { sz_ActiveQueuedService = null; }
            CheckPendingQueue();
        }

        private static void CreateQueue() {
            // The lifecycle component and the queue are always created together, so a non-null
            // component means the queue exists.
            if (sz_RESTQueueLifeCycle != null) { return; }
            var go = new GameObject("[REST Queue]");
            // Keeps the queue's GameObject across scene loads; its RESTQueueLifeCycle disposes the
            // queue when it is torn down.
            GameObject.DontDestroyOnLoad(go);
            sz_RESTQueueLifeCycle = go.AddComponent<RESTQueueLifeCycle>();
            sz_PendingServices = new Queue<RESTService>();
        }

        /// <summary>
        /// The queue is set to null first, so when a disposed service runs DisposeSelf and calls
        /// CheckPendingQueue, nothing new starts.
        /// </summary>
        internal static void DisposeQueue() {
            var pending = sz_PendingServices;
            sz_PendingServices = null;
            if (sz_ActiveQueuedService != null) {
                // DisposeSelf of the active service sees itself in the slot and clears it, and
                // this line then clears it again either way.
                sz_ActiveQueuedService.Dispose();
                sz_ActiveQueuedService = null;
            }

            if (pending != null) {
                while (pending.Count > 0) {
                    // Each pending service is put in the slot before disposal, so its own
                    // DisposeSelf clears the slot and no service is left holding it.
                    sz_ActiveQueuedService = pending.Dequeue();
                    sz_ActiveQueuedService.Dispose();
                }
                sz_PendingServices = null;
                sz_ActiveQueuedService = null;
            }

            // Clearing the component lets the next QueueCall build a fresh GameObject and queue.
            sz_RESTQueueLifeCycle = null;
        }

        public bool ShouldUseQueue {
            get { return m_ShouldUseQueue; }
        }
        #endregion

        #region Public properties
        
        public int StatusCode {
            get { return m_StatusCode; }
        }

        /// <summary>
        /// NORMAL sends a real request; FORCE_SUCCESS and FORCE_FAILURE skip the network and
        /// deliver a faked RESTResponseData after 0.25 seconds.
        /// </summary>
        public RESTResponseOverrideBehaviour OverrideBehaviour {
            get { return m_OverrideBehaviour; }
            set { m_OverrideBehaviour = value; }
        }

        public RESTRequestMethod RequestMethod {
            get { return m_RequestMethod; }
            set {
                // Like the other setters, it refuses changes during a send because ActualCall
                // reads these values while it builds each attempt.
                if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot set Request Method while the Service is calling. Please set beforehand."); }

                // Binary data can only go in a POST form, so with binary data added, a switch to
                // another method is logged and ignored and the method stays unchanged.
                if (value != RESTRequestMethod.POST && m_BinaryData.Count > 0) {
                    Debug.LogError("[RESTService " + this + "] - Cannot change Request Method to " + value + " because Binary Data is being sent. Request Method must be POST.");
                    return;
                }

                if (value != m_RequestMethod) {
                    m_RequestMethod = value;
                }
            }
        }

        public bool ShouldUseCacheBusting {
            get { return m_ShouldUseCacheBusting; }
            set {
                if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot set ShouldUseCacheBusting while the Service is calling. Please set beforehand."); }
                if (value != m_ShouldUseCacheBusting) {
                    m_ShouldUseCacheBusting = value;
                }
            }
        }

        /// <summary>
        /// A timeout occurs after this many seconds with no upload or download progress, not after
        /// this much total time.
        /// </summary>
        public float TimeoutSeconds {
            get { return m_TimeoutSeconds; }
            set {
                if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot set Timeout while the Service is calling. Please set beforehand."); }
                if (value != m_TimeoutSeconds) {
                    m_TimeoutSeconds = value;
                }
            }
        }

        public float RetryTimeoutSeconds {
            get { return m_RetryTimeoutSeconds; }
            set {
                if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot set Retry Timeout while the Service is calling. Please set beforehand."); }
                if (value != m_RetryTimeoutSeconds) {
                    m_RetryTimeoutSeconds = value;
                }
            }
        }

        public string URL {
            get { return m_URL; }
            set {
                if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot set URL while the Service is calling. Please set beforehand."); }
                if (value != m_URL) {
                    m_URL = value;
                }
            }
        }

        /// <summary>
        /// Values of 1 or less mean a timed-out request fails without any retry.
        /// </summary>
        public int MaxAttempts {
            get { return m_MaxAttempts; }
            set {
                if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot set Max Attempts while the Service is calling. Please set beforehand."); }
                if (value != m_MaxAttempts) {
                    m_MaxAttempts = value;
                }
            }
        }

        public float DownloadProgress {
            // WWW progress in the range 0 to 1; it reads 0 before the first send and after
            // disposal, once m_WWW is null.
            get { return m_WWW == null ? 0 : m_WWW.progress; }
        }

        public float UploadProgress {
            get { return m_WWW == null ? 0 : m_WWW.uploadProgress; }
        }
        
        public string CalledURL {
            // Shows the URL of the latest attempt, including the cache buster and GET params; it
            // is null after disposal.
            get { return m_InternalURL; }
        }

        public string DebugLog {
            get { return m_DebugLog; }
        }

        #endregion
        #region Lifecycle
        protected override void DisposeSelf() {
            // Releasing the update handle first stops the per-frame monitor from touching the
            // fields cleared below.
            if (m_UpdateHandle != null) {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            // Response Data
            if (m_ResponseData != null) {
                m_ResponseData.Dispose();
                m_ResponseData = null;
            }

            if (m_WWW != null) {
                m_WWW.Dispose();
                m_WWW = null;
            }

            // Callbacks
            OnProgress = null;
            // Clearing the events means a disposed service raises nothing further, including the
            // queue's handlers.
            OnSuccess = null;
            OnFailure = null;

            // Params
            m_Authentication = null;

            if (m_Params != null) {
                m_Params.Clear();
                m_Params = null;
            }

            if (m_RequestHeaders != null) {
                m_RequestHeaders.Clear();
                m_RequestHeaders = null;
            }

            if (m_BinaryData != null) {
                m_BinaryData.Clear();
                m_BinaryData = null;
            }

            m_URL = null;
            m_InternalURL = null;

            // Frees the queue slot when a service is disposed before it finishes, so the next
            // queued service can start.
            if (sz_ActiveQueuedService == this) {
                sz_ActiveQueuedService = null;
                CheckPendingQueue();
            }

            base.DisposeSelf();
        }
        #endregion

        #region Public Methods
        public RESTService AddSuccessCallback(EventHandler<RESTServiceEventArgs> _callback) {
            // Returns the service so calls can be chained before Call.
            OnSuccess += _callback;
            return this;
        }

        public RESTService AddFailureCallback(EventHandler<RESTServiceEventArgs> _callback) {
            OnFailure += _callback;
            return this;
        }

        public RESTService AddProgressCallback(EventHandler<RESTServiceEventArgs> _callback) {
            OnProgress += _callback;
            return this;
        }
        
        public void AddParam(string _key, object _value) {
            if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot Add Param while the Service is calling. Please set beforehand."); }

            // A null value becomes an empty string, and numbers are formatted with the current
            // culture.
            var strval = Convert.ToString(_value);
            // The value is escaped here, at add time. POST unescapes it before the form encodes
            // it. A repeated key throws from Dictionary.Add.
            m_Params.Add(_key, Uri.EscapeDataString(strval));
        }

        public void AddRequestHeader(string _key, string _value) {
            if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot Add Request Header while the Service is calling. Please set beforehand."); }
            // An empty key or value is silently ignored, while a duplicate key throws from
            // Dictionary.Add.
            if (string.IsNullOrEmpty(_key) || string.IsNullOrEmpty(_value)) { return; }

            m_RequestHeaders.Add(_key, _value);
        }

        public void AddBinaryData(string _key, byte[] _data, string _fileName = null, string _mimetype = null) {
            if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot Add Binary Data while the Service is calling. Please set beforehand."); }

            // Forces POST here, the reverse of the RequestMethod setter, which refuses to leave
            // POST once binary data is present.
            if (m_RequestMethod != RESTRequestMethod.POST) {
                Debug.LogWarning("[RESTService " + this + "] - Changing to Request Method POST because Binary Data is being sent.");
                m_RequestMethod = RESTRequestMethod.POST;
            }

            // A repeated key throws from Dictionary.Add.
            m_BinaryData.Add(_key, new RESTBinaryDataVO(_key, _data, _fileName, _mimetype));
        }

        public void SetAuthentication(RESTAuthenticationType _type, string _username, string _password) {
            if (m_IsCalling) { throw new Exception("[RESTService " + this + "] - Cannot Set Authentication while the Service is calling. Please set beforehand."); }

            // Only stored here; ActualCall turns it into a header on each attempt, and only for
            // the BASIC type.
            m_Authentication = new RESTAuthenticationVO(_type, _username, _password);
        }

        public RESTService Call(EventHandler<RESTServiceEventArgs> _callbackSuccess = null, EventHandler<RESTServiceEventArgs> _callbackFailure = null, EventHandler<RESTServiceEventArgs> _callbackProgress = null, bool _shouldUseQueue = true) {
            // Callbacks accumulate: each call to Call or to the Add methods adds another
            // subscriber.
            if (_callbackSuccess != null) { OnSuccess += _callbackSuccess; }
            if (_callbackFailure != null) { OnFailure += _callbackFailure; }
            if (_callbackProgress != null) { OnProgress += _callbackProgress; }

            m_ShouldUseQueue = _shouldUseQueue;
            // The attempt counter restarts on each Call, while retries raise it inside
            // HandleResponse.
            m_Attempts = 1;

            if (m_ShouldUseQueue) {
                QueueCall(this);
            }
            else {
                // A direct send bypasses the static queue entirely and neither waits for nor
                // blocks queued services.
                ActualCall();
            }

            return this;
        }
        #endregion

        #region Private Methods
        private void ActualCall() {
            // Rebuilt from m_URL on each attempt, so a retry does not append params twice, and a
            // cache-busted retry gets a new cb value.
            m_InternalURL = m_URL;
            if (m_ShouldUseCacheBusting) {
                m_InternalURL = URLUtil.AppendQueryParams(m_InternalURL, CACHE_BUSTER_KEY, CACHE_BUSTER.ToString());
                ++CACHE_BUSTER;
            }

            WWWForm wwwForm = null;
            if (m_RequestMethod == RESTRequestMethod.GET) {
                // Params are already escaped by AddParam, so they go straight into the query. For
                // methods other than GET and POST, params are not sent at all and no body is
                // built.
                m_InternalURL = URLUtil.AppendQueryParams(m_InternalURL, m_Params);
            } else if (m_RequestMethod == RESTRequestMethod.POST) {
                wwwForm = new WWWForm();
                foreach (var param in m_Params) {
                    // WWWForm encodes fields itself, so the value escaped at add time is unescaped
                    // here to avoid encoding it twice.
                    wwwForm.AddField(param.Key, Uri.UnescapeDataString(param.Value));
                }
                foreach (var bin in m_BinaryData) {
                    wwwForm.AddBinaryData(bin.Key, bin.Value.Data, bin.Value.FileName, bin.Value.MimeType);
                }
            }

            if (m_Authentication != null && m_Authentication.Type == RESTAuthenticationType.BASIC) {
                // Removing any earlier Authorization header lets a retry add it again without a
                // duplicate-key throw. For user "a" and password "b" the value becomes "Basic " +
                // Base64 of "a:b", which is "Basic YTpi".
                m_RequestHeaders.Remove(REQUEST_HEADER_AUTHORIZATION);
                AddRequestHeader(REQUEST_HEADER_AUTHORIZATION, REQUEST_HEADER_VALUE_AUTHORIZATION_BASIC + System.Convert.ToBase64String(Encoding.UTF8.GetBytes( m_Authentication.Username + ":" + m_Authentication.Password)));
            }
            
            // Runs before m_IsCalling is set, so the guards do not throw. Headers changed here are
            // still sent, but params added here miss this attempt because the URL and form are
            // already built.
            PreSendHook();

            m_IsCalling = true;
            m_DidReceiveResponse = false;

            // Starts the timeout clock and resets the progress marks for this attempt.
            m_TimeoutStartTime = Time.realtimeSinceStartup;
            m_TimeoutDownloadProgress = 0;
            m_TimeoutUploadProgress = 0;
            LogCallSend();

            if (m_OverrideBehaviour == RESTResponseOverrideBehaviour.NORMAL) {
                var headers = m_RequestHeaders;
                if (wwwForm != null) {
                    // Works on a copy so the form's own headers are not stored in m_RequestHeaders
                    // across retries; a header the caller set already wins over the form header
                    // with the same key.
                    headers = new Dictionary<string, string>(m_RequestHeaders);
                    foreach (var formHeader in wwwForm.headers) {
                        if (!headers.ContainsKey(formHeader.Key)) { headers.Add(formHeader.Key, formHeader.Value); }
                    }
                }
                // A null body makes WWW send a GET; the form's data makes it a POST.
                m_WWW = new WWW(m_InternalURL, wwwForm == null ? null : wwwForm.data, headers) {
                    threadPriority = ThreadPriority.Low
                };

                m_ResponseData = new RESTResponseData(m_WWW);

                // Subscribed on every attempt; HandleResponse unsubscribes first, so only one
                // subscription is live at a time.
                m_UpdateHandle.OnUpdate += HandleOnMonitorWWWProgress;
            }
            else if (m_OverrideBehaviour == RESTResponseOverrideBehaviour.FORCE_SUCCESS) {
                // Counts as a received response, so HandleResponse takes the failure path only if
                // the populate hook sets error or ValidateResponseData returns false.
                m_DidReceiveResponse = true;
                m_ResponseData = new RESTResponseData(null);
                OverridePopulateSuccessData(m_ResponseData);

                // Cancels any earlier forced delivery so only one HandleResponse is scheduled.
                m_UpdateHandle.CancelCall(m_OverrideDelayID);
                m_OverrideDelayID = m_UpdateHandle.CallLaterSeconds(0.25f, HandleResponse);
            }
            else if (m_OverrideBehaviour == RESTResponseOverrideBehaviour.FORCE_FAILURE) {
                m_DidReceiveResponse = true;
                m_ResponseData = new RESTResponseData(null);
                OverridePopulateFailureData(m_ResponseData);

                m_UpdateHandle.CancelCall(m_OverrideDelayID);
                m_OverrideDelayID = m_UpdateHandle.CallLaterSeconds(0.25f, HandleResponse);
            }
        }

        // MONITORING TIMEOUT
        private void HandleOnMonitorWWWProgress(object _sender, EventArgs _e) {
            // Runs every frame while NORMAL requests are pending; an error or a finished WWW ends
            // monitoring with a received response.
            if (m_ResponseData.error != null || m_WWW.isDone) {
                m_DidReceiveResponse = true;
                HandleResponse();
            }
            else {
                OnProgress.Dispatch(this, new RESTServiceEventArgs(this));
                
                float elapsedTime = Time.realtimeSinceStartup;
                // Download progress is checked first, and upload progress only when download did
                // not advance; either one moving forward restarts the clock.
                if (!CheckDownloadTimeoutReset(elapsedTime, DownloadProgress)) {
                    CheckUploadTimeoutReset(elapsedTime, UploadProgress);
                }

                m_TimeoutElapsedTime = elapsedTime - m_TimeoutStartTime;
                // With a 20-second timeout and the last progress at 100.0, a frame at 120.0 gives
                // 20 >= 20, so the attempt is marked as not received and HandleResponse treats it
                // as a timeout.
                if (m_TimeoutElapsedTime >= m_TimeoutSeconds) {
                    m_DidReceiveResponse = false;
                    HandleResponse();
                }
            }
        }

        private bool CheckDownloadTimeoutReset(float elapsedTime, float downloadProgress) {
            // Requires strictly greater progress, so a stalled value does not keep pushing the
            // timeout back.
            if (downloadProgress > m_TimeoutDownloadProgress) {
                m_TimeoutStartTime = elapsedTime;
                m_TimeoutDownloadProgress = downloadProgress;
                return true;
            }
            return false;
        }

        private bool CheckUploadTimeoutReset(float elapsedTime, float uploadProgress) {
            if (uploadProgress > m_TimeoutUploadProgress) {
                m_TimeoutStartTime = elapsedTime;
                m_TimeoutUploadProgress = uploadProgress;
                return true;
            }
            return false;
        }
        // END MONITORING TIMEOUT
        
        private void HandleResponse() {
            // just in case, shouldn't hurt according to docs
            m_UpdateHandle.OnUpdate -= HandleOnMonitorWWWProgress;

            // Unsubscribes before this check so a disposed service stops being monitored even
            // though nothing else runs.
            if (IsDisposed) { return; }
            m_IsCalling = false;

            // An error fails the request at once with no retry; only timeouts are retried. With
            // MaxAttempts 3, timeouts on attempts 1 and 2 schedule retries, and a timeout on
            // attempt 3 calls HandleFailure.
            bool didReceiveResponseError = !string.IsNullOrEmpty(m_ResponseData.error);
            if (!m_DidReceiveResponse || didReceiveResponseError) {

                if (didReceiveResponseError) {
                    LogError();
                    HandleFailure();
                }
                else {
                    LogTimeout();
                    if (m_Attempts < m_MaxAttempts) {
                        ++m_Attempts;
                        m_UpdateHandle.CancelCall(m_RetryDelayID);
                        // No event is raised during the wait, so a queued service keeps the active
                        // slot until the retry finishes.
                        m_RetryDelayID = m_UpdateHandle.CallLaterSeconds(m_RetryTimeoutSeconds, ActualCall);
                    }
                    else {
                        HandleFailure();
                    }
                }

            }
            else {
                m_ResponseHeaders = m_ResponseData.responseHeaders;
                if (m_ResponseHeaders != null && m_ResponseHeaders.ContainsKey(RESPONSE_HEADER_STATUS)) {
                    // A status value with fewer than two space-separated tokens makes the index
                    // throw, and a non-numeric second token makes int.Parse throw.
                    string[] responses = m_ResponseHeaders[RESPONSE_HEADER_STATUS].Split(RESPONSE_HEADER_STATUS_SPLIT_CHAR);
                    m_StatusCode = int.Parse(responses[1]);
                }

                LogResponseReceived();

                // The default accepts every received response that has no error; subclasses can
                // reject one, for example after inspecting its text.
                if (ValidateResponseData(m_ResponseData)) {
                    HandleSuccess();
                }
                else {
                    HandleFailure();
                }
            }
        }

        protected virtual void PreSendHook() { }
        
        /// <summary>
        /// Returning false sends an error-free response to HandleFailure.
        /// </summary>
        protected virtual bool ValidateResponseData(RESTResponseData _data) { return true; }

        /// <summary>
        /// Fills the unseeded RESTResponseData through its setters for FORCE_SUCCESS; FORCE_FAILURE
        /// uses the next hook.
        /// </summary>
        protected virtual void OverridePopulateSuccessData(RESTResponseData _data) { }

        protected virtual void OverridePopulateFailureData(RESTResponseData _data) { }

        /// <summary>
        /// The pre-dispatch hooks run before listeners, while the response data is still alive.
        /// </summary>
        protected virtual void PreDispatchSuccessHook(RESTResponseData _data) { }

        protected virtual void PreDispatchFailureHook(RESTResponseData _data) { }

        private void HandleSuccess() {
            // Order matters: listeners must read response data during the event, because the
            // Dispose that follows drops the WWW and the wrapper.
            PreDispatchSuccessHook(m_ResponseData);
            OnSuccess.Dispatch(this, new RESTServiceEventArgs(this));
            Dispose();
        }

        private void HandleFailure() {
            PreDispatchFailureHook(m_ResponseData);
            OnFailure.Dispatch(this, new RESTServiceEventArgs(this));
            Dispose();
        }
        
        /// <summary>
        /// Params are logged in their escaped form, binary data by key only, and the Authorization
        /// value is masked; for GET, params appear inside the URL.
        /// </summary>
        private void LogCallSend() {
            // Log
            StringBuilder sb = new StringBuilder();
            sb.Append("[RESTService ");
            sb.Append(GetType());
            sb.Append("] - CALLING ");
            sb.Append(m_InternalURL);

            if (m_RequestMethod == RESTRequestMethod.POST) {
                if (m_Params != null && m_Params.Count > 0) {
                    sb.Append("\nParams:\n");
                    foreach (var param in m_Params) {
                        sb.Append(param.Key);
                        sb.Append("=");
                        sb.Append(param.Value);
                        sb.Append("\n");
                    }
                }

                if (m_BinaryData != null && m_BinaryData.Count > 0) {
                    sb.Append("\nBinary Data:\n");
                    foreach (var bin in m_BinaryData) {
                        sb.Append(bin.Key);
                        sb.Append("\n");
                    }
                }
            }

            if (m_RequestHeaders != null && m_RequestHeaders.Count > 0) {
                sb.Append("\nHeaders:\n");
                foreach (var header in m_RequestHeaders) {
                    sb.Append(header.Key);
                    sb.Append("=");
                    sb.Append(header.Key == REQUEST_HEADER_AUTHORIZATION ? "***" : header.Value);
                    sb.Append("\n");
                }
            }

            Debug.Log(sb.ToString());
        }
        
        private void LogError() {
            StringBuilder sb = new StringBuilder();
            sb.Append("[RESTService ");
            sb.Append(GetType());
            sb.Append("] - ERROR on ");
            sb.Append(m_InternalURL);
            sb.Append(" Status Code: ");
            sb.Append(m_StatusCode);
            sb.Append(" WWW Error: ");
            sb.Append(m_ResponseData.error);
            
            // Stored as well as logged, so callers can read it through DebugLog from a failure
            // handler.
            m_DebugLog = sb.ToString();

            Debug.Log(m_DebugLog);
        }

        private void LogTimeout() {
            StringBuilder sb = new StringBuilder();
            sb.Append("[RESTService ");
            sb.Append(GetType());
            sb.Append("] - TIMEOUT on ");
            sb.Append(m_InternalURL);
            sb.Append(" This was attempt ");
            sb.Append(m_Attempts);
            sb.Append(" out of ");
            sb.Append(m_MaxAttempts);
            
            // Reports the attempt number against the maximum, for example "attempt 2 out of 3".
            m_DebugLog = sb.ToString();

            Debug.Log(m_DebugLog);
        }
        
        private void LogResponseReceived() {
            StringBuilder sb = new StringBuilder();
            sb.Append("[RESTService ");
            sb.Append(GetType());
            sb.Append("] - RESPONSE RECEIVED on ");
            sb.Append(m_InternalURL);
            sb.Append(" Status Code: ");
            sb.Append(m_StatusCode);

            m_DebugLog = sb.ToString();
            Debug.Log(m_DebugLog);
        }
        #endregion
    }

    /// <summary>
    /// A seeded instance forwards everything to its WWW; an unseeded one, used by the forced
    /// behaviours, returns values set through its setters.
    /// </summary>
    public class RESTResponseData {
        // SEEDED DATA
        private UnityEngine.WWW m_SeedWWW;

        // FAKE DATA OVERRIDES
        private AssetBundle m_FakedAssetBundle;
        private AudioClip m_FakedAudioClip;
        private byte[] m_FakedBytes;
        private string m_FakedError;
        private Dictionary<string, string> m_FakedResponseHeaders;
        private int m_FakedSize;
        private string m_FakedText;
        private Texture2D m_FakedTexture;

        // CONFORMING TO PATTEN
        private bool m_IsSeeded;

        // CONSTRUCTORS
        internal RESTResponseData(UnityEngine.WWW _seedWWW) {
            m_SeedWWW = _seedWWW;
            // Fixed at construction; Dispose drops the WWW reference but does not change this
            // flag.
            m_IsSeeded = !(m_SeedWWW == null);
        }

        // METHODS
        internal void Dispose() {
            // Drops references so the WWW and faked assets can be freed once the service is
            // disposed.
            m_SeedWWW = null;
            m_FakedAssetBundle = null;
            m_FakedAudioClip = null;
            m_FakedBytes = null;
            m_FakedError = null;
            m_FakedResponseHeaders = null;
            m_FakedTexture = null;
        }

        public AudioClip GetAudioClip(bool threeD) {
            // The audio and image methods have no faked counterpart and return null or do nothing
            // when unseeded.
            return m_IsSeeded ? m_SeedWWW.GetAudioClip(threeD) : null;
        }

        public AudioClip GetAudioClip(bool threeD, bool stream) {
            return m_IsSeeded ? m_SeedWWW.GetAudioClip(threeD, stream) : null;
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) {
            return m_IsSeeded ? m_SeedWWW.GetAudioClip(threeD, stream, audioType) : null;
        }

        public AudioClip GetAudioClipCompressed() {
            return m_IsSeeded ? m_SeedWWW.GetAudioClipCompressed() : null;
        }

        public AudioClip GetAudioClipCompressed(bool threeD) {
            return m_IsSeeded ? m_SeedWWW.GetAudioClipCompressed(threeD) : null;
        }

        public AudioClip GetAudioClipCompressed(bool threeD, AudioType audioType) {
            return m_IsSeeded ? m_SeedWWW.GetAudioClipCompressed(threeD, audioType) : null;
        }

        public void LoadImageIntoTexture(Texture2D tex) {
            if (m_IsSeeded) { m_SeedWWW.LoadImageIntoTexture(tex); }
        }

        // PROPERTIES
        public AssetBundle assetBundle {
            // Each property reads from the WWW when seeded and from its faked field otherwise;
            // setters are silently ignored on a seeded instance.
            get { return m_IsSeeded ? m_SeedWWW.assetBundle : m_FakedAssetBundle; }
            set { if(!m_IsSeeded) { m_FakedAssetBundle = value; }} 
        }

        public AudioClip audioClip {
            get { return m_IsSeeded ? m_SeedWWW.audioClip : m_FakedAudioClip; }
            set { if(!m_IsSeeded) { m_FakedAudioClip = value; }} 
        }

        public byte[] bytes {
            get { return m_IsSeeded ? m_SeedWWW.bytes : m_FakedBytes; }
            set { if(!m_IsSeeded) { m_FakedBytes = value; }} 
        }

        public string error {
            get { return m_IsSeeded ? m_SeedWWW.error : m_FakedError; }
            set { if(!m_IsSeeded) { m_FakedError = value; }} 
        }

        public Dictionary<string, string> responseHeaders {
            get { return m_IsSeeded ? m_SeedWWW.responseHeaders : m_FakedResponseHeaders; }
            set { if(!m_IsSeeded) { m_FakedResponseHeaders = value; }} 
        }

        public int size {
            get { return m_IsSeeded ? m_SeedWWW.size : m_FakedSize; }
            set { if(!m_IsSeeded) { m_FakedSize = value; }}  
        }

        public string text {
            get { return m_IsSeeded ? m_SeedWWW.text : m_FakedText; }
            set { if(!m_IsSeeded) { m_FakedText = value; }}  
        }

        public Texture2D texture {
            get { return m_IsSeeded ? m_SeedWWW.texture : m_FakedTexture; }
            set { if(!m_IsSeeded) { m_FakedTexture = value; }}  
        }

        public Texture2D textureNonReadable {
            get { return m_IsSeeded ? m_SeedWWW.textureNonReadable : m_FakedTexture; }
            // Shares m_FakedTexture with texture, so on an unseeded instance setting either one
            // sets both.
            set { if(!m_IsSeeded) { m_FakedTexture = value; }}  
        }
    }

    /// <summary>
    /// When its DisposeSelf runs, every active and pending queued service is disposed and the
    /// static queue resets, so the next queued call builds a new one.
    /// </summary>
    internal class RESTQueueLifeCycle : KMonoBehaviour {
        // LIFECYCLE
        protected override void DisposeSelf() {
            RESTService.DisposeQueue();
            base.DisposeSelf();
        }
    }
}
