/*
 * Serves one accepted TCP connection as a minimal HTTP/1.0 exchange. process reads the request
 * line and headers byte by byte from the socket. It then passes GET requests to the owning
 * HttpServer directly, and POST requests with their body first buffered into memory. Any exception
 * along the way is answered with a 404 status. Handlers write their reply through outputStream,
 * usually starting with writeSuccess; process then flushes it and closes the socket, so each
 * instance handles exactly one request.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using System.Threading;

namespace Testap_PC
{
    public class HttpProcessor
    {
        public TcpClient socket;
        public HttpServer srv;

        /// <summary>
        /// Raw buffered view of the socket used both for header parsing and for body reads, so
        /// bytes after the headers remain in this stream for handlePOSTRequest.
        /// </summary>
        private Stream inputStream;
        /// <summary>
        /// Public so handlers can write the reply; it is set in process and set back to null when
        /// process finishes, so it is usable only during the handler call.
        /// </summary>
        public StreamWriter outputStream;

        public String http_method;
        public String http_url;
        public String http_protocol_versionstring;
        /// <summary>
        /// Filled by readHeaders. Hashtable keys compare case-sensitively by default, so lookups
        /// must match the client's exact spelling, and a repeated header keeps only its last value.
        /// </summary>
        public Hashtable httpHeaders = new Hashtable();

        /// <summary>
        /// Upper bound for the Content-Length that handlePOSTRequest accepts: 10 * 1024 * 1024 =
        /// 10485760 bytes.
        /// </summary>
        private static int MAX_POST_SIZE = 10 * 1024 * 1024; // 10MB

        private const int BUF_SIZE = 4096;
        public HttpProcessor(TcpClient s, HttpServer srv)
        {
            this.socket = s;
            this.srv = srv;
        }


        /// <summary>
        /// Reads one line a byte at a time, dropping every carriage return and stopping at a line
        /// feed or end of stream, so nothing past the line is consumed. Each byte becomes one char,
        /// so multi-byte UTF-8 text arrives as separate chars. At end of stream it returns what was
        /// read so far, which is an empty string if nothing was read, and it never returns null.
        /// </summary>
        private string streamReadLine(Stream inputStream)
        {
            int next_char;
            string data = "";
            while (true)
            {
                next_char = inputStream.ReadByte();
                if (next_char == '\n') { break; }
                if (next_char == '\r') { continue; }
                if (next_char == -1) { break; }
                data += Convert.ToChar(next_char);
            }
            return data;
        }
        /// <summary>
        /// inputStream and outputStream are two separate BufferedStreams over the same network
        /// stream, one used for reading and one for writing.
        /// </summary>
        public void process()
        {            
            // we can't use a StreamReader for input, because it buffers up extra data on us inside it's
            // "processed" view of the world, and we want the data raw after the headers
            inputStream = new BufferedStream(socket.GetStream());

            // we probably shouldn't be using a streamwriter for all output from handlers either
            outputStream = new StreamWriter(new BufferedStream(socket.GetStream()));
            // Parse errors and handler failures, including a file the server cannot open, all land
            // in the catch below and produce the 404 reply.
            try
            {
                parseRequest();
                readHeaders();
                // Methods other than GET and POST fall through, and nothing is written for them
                // before the socket is closed.
                if (http_method.Equals("GET"))
                {
                    handleGETRequest();
                }
                else if (http_method.Equals("POST"))
                {
                    handlePOSTRequest();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e.ToString());
                writeFailure();
            }
            // Flushing has its own try because the connection may already be broken; the socket is
            // closed either way.
            try
            {
                outputStream.Flush();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e.ToString());
            }
            inputStream = null; outputStream = null;
            socket.Close();
        }

        /// <summary>
        /// Requires exactly three space-separated tokens: "GET /index.html HTTP/1.1" gives method
        /// GET, url /index.html and version HTTP/1.1. A doubled space produces an extra empty token
        /// and an empty line produces one token, and both are rejected. The method is upper-cased
        /// so that "get" is dispatched like "GET".
        /// </summary>
        public void parseRequest()
        {
            String request = streamReadLine(inputStream);
            string[] tokens = request.Split(' ');
            if (tokens.Length != 3)
            {
                throw new Exception("invalid http request line");
            }
            http_method = tokens[0].ToUpper();
            http_url = tokens[1];
            http_protocol_versionstring = tokens[2];

            Console.WriteLine("starting: " + request);
        }

        /// <summary>
        /// Reads header lines until the blank line that ends them. "Host: example.com:8080" splits
        /// at its first colon into name "Host" and value "example.com:8080", and only the spaces
        /// right after the colon are removed. Because streamReadLine returns an empty string at end
        /// of stream, a connection that closes early also ends the loop.
        /// </summary>
        public void readHeaders()
        {
            Console.WriteLine("readHeaders()");
            String line;
            while ((line = streamReadLine(inputStream)) != null)
            {
                if (line.Equals(""))
                {
                    Console.WriteLine("got headers");
                    return;
                }

                int separator = line.IndexOf(':');
                if (separator == -1)
                {
                    throw new Exception("invalid http header line: " + line);
                }
                String name = line.Substring(0, separator);
                int pos = separator + 1;
                while ((pos < line.Length) && (line[pos] == ' '))
                {
                    pos++; // strip any spaces
                }

                string value = line.Substring(pos, line.Length - pos);
                Console.WriteLine("header: {0}:{1}", name, value);
                httpHeaders[name] = value;
            }
        }

        public void handleGETRequest()
        {
            srv.handleGETRequest(this);
        }

        public void handlePOSTRequest()
        {
            // this post data processing just reads everything into a memory stream.
            // this is fine for smallish things, but for large stuff we should really
            // hand an input stream to the request processor. However, the input stream 
            // we hand him needs to let him see the "end of the stream" at this content 
            // length, because otherwise he won't know when he's seen it all! 

            Console.WriteLine("get post data start");
            int content_len = 0;
            MemoryStream ms = new MemoryStream();

            // Without a Content-Length header the handler receives an empty stream. A non-numeric
            // value makes Convert.ToInt32 throw, and a negative value skips the read loop.
            if (this.httpHeaders.ContainsKey("Content-Length"))
            {
                content_len = Convert.ToInt32(this.httpHeaders["Content-Length"]);
                if (content_len > MAX_POST_SIZE)
                {
                    throw new Exception(
                        string.Format("POST Content-Length({0}) too big for this simple server",
                          content_len));
                }

                byte[] buf = new byte[BUF_SIZE];
                int to_read = content_len;
                // Each read asks for at most the smaller of BUF_SIZE and what is left, so a
                // 10000-byte body takes at least three reads: 4096 + 4096 + 1808. A read that
                // returns 0 before the count is reached throws.
                while (to_read > 0)
                {
                    Console.WriteLine("starting Read, to_read={0}", to_read);
                    int numread = this.inputStream.Read(buf, 0, Math.Min(BUF_SIZE, to_read));
                    Console.WriteLine("read finished, numread={0}", numread);

                    if (numread == 0)
                    {
                        if (to_read == 0)
                        {
                            break;
                        }
                        else
                        {
                            throw new Exception("client disconnected during post")
                            ;
                        }
                    }
                    to_read -= numread;
                    ms.Write(buf, 0, numread);
                }
                // Rewinds the buffer so the handler's reader starts at the first body byte.
                ms.Seek(0, SeekOrigin.Begin);
            }
            Console.WriteLine("get post data end");
            srv.handlePOSTRequest(this, new StreamReader(ms));

        }

        /// <summary>
        /// Writes the status line, the headers and the blank line that ends them, and the caller
        /// writes the body after this. Nothing reaches the socket until outputStream is flushed.
        /// </summary>
        public void writeSuccess(string content_type = "text/html")
        {
            this.outputStream.WriteLine("HTTP/1.0 200 OK");
            this.outputStream.WriteLine("Content-Type: " + content_type);
            this.outputStream.WriteLine("Connection: close");
            this.outputStream.WriteLine("");
        }

        /// <summary>
        /// Reply for every failure caught in process; it has no body.
        /// </summary>
        public void writeFailure()
        {
            this.outputStream.WriteLine("HTTP/1.0 404 File not found");
            this.outputStream.WriteLine("Connection: close");
            this.outputStream.WriteLine("");
        }
    }
}
