/*
 * Exercises RESTService against a local HTTP server. A GET sends its params in the query string
 * and reports the status code. A failure status ends the call after one request, and a request
 * that outlasts the timeout is sent again. CallAndWait turns the callback API into a result by
 * running frames until the success or the failure callback sets its flag.
 */
using System;
using System.Text;
using System.Threading;
using Altetia.Net;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class RESTServiceTests : IDisposable
    {
        public RESTServiceTests()
        {
            StandInPlayer.Reset();
        }

        public void Dispose()
        {
            StandInPlayer.Reset();
        }

        /// <summary>
        /// Returns true on success and false on failure. It returns null if neither callback ran
        /// within ten seconds of frames. Each callback passes its service to _onDone before setting
        /// the flag, so values are read at the time of completion.
        /// </summary>
        private static bool? CallAndWait(RESTService _service, Action<RESTService> _onDone)
        {
            bool? succeeded = null;
            _service.Call((_s, _e) => { _onDone(_e.Service); succeeded = true; }, (_s, _e) => { _onDone(_e.Service); succeeded = false; });
            StandInPlayer.RunUntil(() => succeeded != null, 10f);
            return succeeded;
        }

        [Fact]
        public void GetSendsParamsInTheQueryAndReadsTheStatusHeader()
        {
            string rawURL = null;
            using (var server = new TestHttpServer((_n, _c) => { rawURL = _c.Request.RawUrl; TestHttpServer.Reply(_c, 200, Encoding.UTF8.GetBytes("pong")); }))
            {
                var service = new RESTService { URL = server.BaseURL + "ping", RequestMethod = RESTRequestMethod.GET };
                service.AddParam("user", "a b");
                int statusCode = 0;

                Assert.True(CallAndWait(service, _s => statusCode = _s.StatusCode));
                Assert.Equal(200, statusCode);
                // The space in "a b" reaches the server escaped as %20 in the raw URL.
                Assert.Equal("/ping?user=a%20b", rawURL);
            }
        }

        [Fact]
        public void FailureStatusFailsAtOnceWithoutRetry()
        {
            using (var server = new TestHttpServer((_n, _c) => TestHttpServer.Reply(_c, 503, new byte[0])))
            {
                var service = new RESTService { URL = server.BaseURL + "down" };
                string log = null;

                Assert.False(CallAndWait(service, _s => log = _s.DebugLog));
                Assert.Contains("503", log);
                // One request in total shows that a 503 is not retried.
                Assert.Equal(1, server.RequestCount);
            }
        }

        [Fact]
        public void TimedOutCallIsRetried()
        {
            using (var server = new TestHttpServer((_n, _c) =>
            {
                // _n counts requests from 1. Only the first sleeps, 5 seconds, past the 1-second
                // timeout. The retry comes 0.1 seconds later and is answered at once, which makes
                // two requests.
                if (_n == 1)
                {
                    Thread.Sleep(5000);
                }
                TestHttpServer.Reply(_c, 200, Encoding.UTF8.GetBytes("late"));
            }))
            {
                var service = new RESTService { URL = server.BaseURL + "slow", TimeoutSeconds = 1f, RetryTimeoutSeconds = 0.1f };

                Assert.True(CallAndWait(service, _s => { }));
                Assert.Equal(2, server.RequestCount);
            }
        }
    }
}
