using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Tallalix.Foundation.SystemLayer
{
    /// <summary>
    /// this class can be used to start a other application from your assembly
    /// </summary>
    public class AppLoader
    {
        #region public

        /// <summary>
        /// trys to start the appliction on a new thread
        /// </summary>
        /// <param name="name">full path to the application</param>
        public void LoadAppInThread(string name)
        {
            // The loader is kept in a field, so each call replaces the previous loader and only
            // the latest is referenced.
            AppProcessLoader loader = _loader = new AppProcessLoader(name);
            // The thread is started and not joined, so this returns before the process has been
            // launched; a start error ends only that thread.
            Thread t = new Thread(() => { try { loader.Start(); } catch (Exception) { } });
            t.Start();
        }
        /// <summary>
        /// trys to start the appliction on a new thread
        /// </summary>
        /// <param name="name">full path to the application</param>
        /// <param name="param">first Parameter to pass</param>
        public void LoadAppInThread(string name, string param)
        {
            AppProcessLoader loader = _loader = new AppProcessLoader(name, param);
            Thread t = new Thread(() => { try { loader.Start(); } catch (Exception) { } });
            t.Start();
        }

        /// <summary>
        /// trys to start the appliction on the main thread
        /// </summary>
        /// <param name="name">full path to the application</param>
        public void LoadApp(string name)
        {
            _loader = new AppProcessLoader(name);
            _loader.Start();
        }
        /// <summary>
        /// trys to start the appliction on the main thread
        /// </summary>
        /// <param name="name">full path to the application</param>
        /// <param name="param">first Parameter to pass</param>
        public void LoadApp(string name, string param)
        {
            _loader = new AppProcessLoader(name, param);
            _loader.Start();
        }

        /// <summary>
        /// trys to start the appliction on the main thread
        /// </summary>
        /// <param name="name">full path to the application</param>
        /// <param name="waitForExit">wait until the command is finished</param>
        public void LoadApp(string name, bool waitForExit)
        {
            _loader = new AppProcessLoader(name);
            _loader.Start(waitForExit);
        }

        /// <summary>
        /// trys to start the appliction on the main thread
        /// </summary>
        /// <param name="name">full path to the application</param>
        /// <param name="waitForExit">wait until the command is finished</param>
        /// <param name="timeInMilliseconds">how long to wait. If a value smaller than 0 is passed you will wait for an undefined duration until the command ends</param>
        public void LoadApp(string name, bool waitForExit, int timeInMilliseconds)
        {
            _loader = new AppProcessLoader(name);
            _loader.Start(waitForExit, timeInMilliseconds);
        }

        /// <summary>
        /// trys to start the appliction on the main thread
        /// </summary>
        /// <param name="name">full path to the application</param>
        /// <param name="param">Parameter to pass</param>
        /// <param name="waitForExit">wait until the command is finished</param>
        /// <param name="timeInMilliseconds">how long to wait. If a value smaller than 0 is passed you will wait for an undefined duration until the command ends</param>
        public void LoadApp(string name, string param, bool waitForExit, int timeInMilliseconds)
        {
            // The name-only constructor is used because the argument string is set by Start(param,
            // ...) just before launch.
            _loader = new AppProcessLoader(name);
            _loader.Start(param, waitForExit, timeInMilliseconds);
        }
        #endregion Public
        #region private

        /// <summary>
        /// instance of a private class containing the process
        /// </summary>
        private AppProcessLoader _loader;

        /// <summary>
        /// containts the process instance inofrmation
        /// </summary>
        private class AppProcessLoader
        {
            public AppProcessLoader(string name)
            {
                _app = new Process();
                _app.StartInfo.FileName = name;
            }

            public AppProcessLoader(string name, string param)
            {
                _app = new Process();
                _app.StartInfo.FileName = name;
                _app.StartInfo.Arguments = param;
            }

            public void Start()
            {
                // Process.Start throws if the file cannot be found or started; no handling is done
                // here. The started process runs on when its handle is released.
                _app.Start();
                _app.Dispose();
            }

            public void Start(string param)
            {
                _app.StartInfo.Arguments = param;
                _app.Start();
                _app.Dispose();
            }

            public void Start(bool waitForExit)
            {
                _app.Start();
                if (waitForExit)
                    _app.WaitForExit();
                _app.Dispose();
            }

            public void Start(bool waitForExit, int timeInMilliseconds)
            {
                _app.Start();
                if (waitForExit)
                {
                    // Zero or a negative time waits without limit; a positive value waits at most
                    // that many milliseconds and then returns even if the process is still
                    // running.
                    if (timeInMilliseconds <= 0)
                        _app.WaitForExit();
                    else
                        _app.WaitForExit(timeInMilliseconds);
                }
                _app.Dispose();
            }

            public void Start(string param, bool waitForExit, int timeInMilliseconds)
            {
                _app.StartInfo.Arguments = param;
                _app.Start();
                if (waitForExit)
                {
                    if (timeInMilliseconds <= 0)
                        _app.WaitForExit();
                    else
                        _app.WaitForExit(timeInMilliseconds);
                }
                _app.Dispose();
            }

            private Process _app;
        }
        #endregion private
    }
}
