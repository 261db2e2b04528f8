/*
 * Accepts TCP connections on a port and runs each one on its own thread through an HttpProcessor,
 * leaving GET and POST handling to a subclass. listen blocks the calling thread until is_active
 * becomes false.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Threading;

namespace Testap_PC
{
    public abstract class HttpServer
    {

        protected int port;
        protected TcpListener listener;
        protected bool is_active = true;
        protected String RootPath = "";


        public HttpServer(String RootPath, int port)
        {
            this.port = port;
            this.RootPath = RootPath;
        }

        /// <summary>
        /// The TcpListener(int) constructor listens on all local addresses. Accept errors are
        /// swallowed so the loop keeps going. When a subclass stops the listener, the blocked
        /// AcceptTcpClient throws and the loop then checks is_active.
        /// </summary>
        public void listen()
        {
            listener = new TcpListener(port);
            listener.Start();
            while (is_active)
            {
                try
                {
                    TcpClient s = listener.AcceptTcpClient();

                    HttpProcessor processor = new HttpProcessor(s, this);
                    // listen does not wait for this thread, so requests on different connections
                    // run at the same time and share this server object.
                    Thread thread = new Thread(new ThreadStart(processor.process));

                    thread.Start();
                    Thread.Sleep(1);
                }
                catch
                {
                }
            }
            listener.Stop();
        }
        public abstract void handleGETRequest(HttpProcessor p);

        public abstract void handlePOSTRequest(HttpProcessor p, StreamReader inputData);
    }
}
