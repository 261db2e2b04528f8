/*
 * Concrete server that answers GET with files from the active folder under RootPath and accepts
 * POSTs with an empty 200 reply. Stop ends the base class's listen loop from another thread.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Testap_PC
{
    public class TestapServer : HttpServer
    {
        public TestapServer(String RootPath, int port)
            :
            base(RootPath, port)
        {
        }

        /// <summary>
        /// The flag is cleared before the listener stops so that, when the blocked accept throws,
        /// the loop in listen sees false and exits.
        /// </summary>
        public void Stop()
        {
            is_active = false;
            listener.Stop();
           
        }

        public override void handleGETRequest(HttpProcessor p)
        {

            using (Stream fs = File.Open(resolveRequestPath(p.http_url), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The header is flushed through the writer before the file bytes are copied to the
                // underlying stream; otherwise the buffered header would come after the file
                // content. Every file is labelled text/html.
                p.writeSuccess("text/html");
                p.outputStream.Flush();
                fs.CopyTo(p.outputStream.BaseStream);

                p.outputStream.BaseStream.Flush();
            }
        }

        /// <summary>
        /// RootPath is joined by plain concatenation, so it needs a trailing separator. With
        /// RootPath C:\app\, the url /index.html resolves to C:\app\active\index.html. The url
        /// /../x resolves to C:\app\x, fails the prefix check and throws, and process answers that
        /// with a 404.
        /// </summary>
        private string resolveRequestPath(string url)
        {
            string baseDir = Path.GetFullPath(RootPath + "active");
            string fullPath = Path.GetFullPath(RootPath + "active" + url);
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? baseDir
                : baseDir + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new FileNotFoundException("File not found", url);
            }
            return fullPath;
        }

        /// <summary>
        /// The body is read to the end and discarded, and the reply is headers only.
        /// </summary>
        public override void handlePOSTRequest(HttpProcessor p, StreamReader inputData)
        {
            inputData.ReadToEnd();           
            p.writeSuccess("text/html");         
            
            
        }


    }
}
