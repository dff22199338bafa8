/*
 * Holds the shared fixtures for the tests. FrameworkTestScope gives each test a private data
 * folder through the LOTTO_DATA environment variable and resets StandInPlayer and the engine
 * singletons at both ends. TestHttpServer answers loopback HTTP requests through a handler. The
 * remaining types are minimal views, contents, controllers and an application that the framework
 * tests load and inspect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Altetia.AssetManagement;
using Altetia.Content;
using Altetia.Core;
using UnityEngine;

namespace Lotto.Tests
{
    /// <summary>
    /// A fresh scene, data folder (LOTTO_DATA) and AssetManager for one framework test.
    /// </summary>
    internal sealed class FrameworkTestScope : IDisposable
    {
        /// <summary>
        /// Value of LOTTO_DATA before this scope, restored in Dispose. It is null when the variable
        /// was unset, and setting null removes the variable again.
        /// </summary>
        private readonly string m_PreviousDataFolder;

        public readonly string DataFolder;

        public FrameworkTestScope()
        {
            m_PreviousDataFolder = Environment.GetEnvironmentVariable("LOTTO_DATA");
            // A new GUID in "N" form, 32 hex digits without hyphens, keeps each test's folder
            // apart under the shared temp root.
            DataFolder = Path.Combine(Path.GetTempPath(), "LottoFrameworkTests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("LOTTO_DATA", DataFolder);
            StandInPlayer.Reset();
            // These singletons outlive a single test, so they are disposed before the test builds
            // what it needs.
            AssetManager.Instance.Dispose();
            Altetia.TK2D.Interaction.InteractionManager.Instance.Dispose();
        }

        /// <summary>
        /// Starts the AssetManager in 1X mode and adds the test libraries of
        /// Resources/FrameworkTests/TestLibraries.txt.
        /// </summary>
        public static void InitAssets()
        {
            // Copies the default 1X fallback order into a new list, so changes made through the
            // mode do not reach the shared constant.
            var mode = new AssetModeVO { AssetMultiplier = 1f, PackageFallbackOrder = new List<string>(AssetModeVO.DEFAULT_PACKAGE_FALLBACK_ORDER_1X) };
            AssetManager.Instance.InitAssetMode(mode);
            var libraries = new AggregateLibrariesVO();
            libraries.Serialization.DeserializeFromJSONString(Resources.Load<TextAsset>("FrameworkTests/TestLibraries").text);
            AssetManager.Instance.AddAggregateLibrariesVO(libraries);
        }

        public void Dispose()
        {
            // Undoes the constructor: the AssetManager and the player state are reset, LOTTO_DATA
            // is restored, and then the folder is deleted. An IOException during the delete is
            // ignored and leaves the folder in place.
            AssetManager.Instance.Dispose();
            StandInPlayer.Reset();
            Environment.SetEnvironmentVariable("LOTTO_DATA", m_PreviousDataFolder);
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// An HTTP server on 127.0.0.1 (free port) that hands each request, numbered from 1, to the
    /// handler on its own worker thread.
    /// </summary>
    internal sealed class TestHttpServer : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly Action<int, HttpListenerContext> m_Handler;
        private int m_RequestCount;

        public readonly string BaseURL;

        public TestHttpServer(Action<int, HttpListenerContext> _handler)
        {
            m_Handler = _handler;
            // Binding a TcpListener to port 0 lets the OS pick a free port. The probe is stopped
            // so that HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseURL = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(BaseURL);
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int RequestCount
        {
            // The count is incremented on the serving thread and read from the test thread, hence
            // the volatile read.
            get { return Volatile.Read(ref m_RequestCount); }
        }

        public static void Reply(HttpListenerContext _context, int _status, byte[] _body)
        {
            _context.Response.StatusCode = _status;
            // HttpListener needs the length set before the first write, because the headers go out
            // with it.
            _context.Response.ContentLength64 = _body.Length;
            _context.Response.OutputStream.Write(_body, 0, _body.Length);
        }

        /// <summary>
        /// Loops until Dispose closes the listener, which makes GetContext throw and ends the loop.
        /// Request numbers are taken here in arrival order. The handler runs on the thread pool, so
        /// a slow handler does not hold up the next request. The response is closed after the
        /// handler returns; a handler exception skips that close.
        /// </summary>
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int number = Interlocked.Increment(ref m_RequestCount);
                ThreadPool.QueueUserWorkItem(_state =>
                {
                    try
                    {
                        m_Handler(number, context);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }
    }

    public class FrameworkTestView : MonoBehaviour
    {
    }

    public class FrameworkTestContentA : AbstractContent
    {
    }

    public class FrameworkTestContentB : AbstractContent
    {
    }

    /// <summary>
    /// Shows FrameworkTestContentA and writes each lifecycle step it goes through to Steps.
    /// </summary>
    public class FrameworkTestControllerA : AbstractContentController
    {
        /// <summary>
        /// Records Loaded, PlayIn, Init and PlayOut in the order the content lifecycle calls these
        /// overrides. PlayIn and PlayOut record their step before delegating to the base.
        /// </summary>
        public readonly List<string> Steps = new List<string>();

        public FrameworkTestControllerA() : this("TestContentA.prefab")
        {
        }

        /// <summary>
        /// Lets FrameworkTestControllerB reuse the recording with another prefab, while the "Main"
        /// and "LibraryTestBuiltIn" arguments stay fixed.
        /// </summary>
        protected FrameworkTestControllerA(string _prefabID) : base("Main", _prefabID, "LibraryTestBuiltIn")
        {
        }

        public override void InitAfterPrefabLoadComplete()
        {
            Steps.Add("Loaded");
        }

        protected override void PlayIn()
        {
            Steps.Add("PlayIn");
            base.PlayIn();
        }

        protected override void InitAfterPlayInComplete()
        {
            Steps.Add("Init");
        }

        protected override void PlayOut()
        {
            Steps.Add("PlayOut");
            base.PlayOut();
        }
    }

    public class FrameworkTestControllerB : FrameworkTestControllerA
    {
        public FrameworkTestControllerB() : base("TestContentB.prefab")
        {
        }
    }

    public class FrameworkTestApplication : KApplication
    {
        public bool IsInitialised;

        protected override void Init()
        {
            base.Init();
            // Set only after base.Init returns, so a test waiting on this flag sees a finished
            // Init.
            IsInitialised = true;
        }
    }
}
