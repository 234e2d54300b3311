/*
 * Two classes with identical bodies, each wrapping one named pipe, with the two ends paired across
 * processes. One side calls Write, which acts as the pipe server: it opens an outbound server
 * instance, blocks until a client connects, sends one line and closes. The other side calls Read
 * with the same pipe name. Read acts as the client: it connects to the server and returns the
 * first line received. The constructor only records the names, so a Write and a Read on the same
 * name must be running at the same time for either to finish.
 */
using MMLibD;
using MMLibL;
using MMLibW;
using System;
using System.IO;
using System.IO.Pipes;
using System.Windows;

namespace ZenriVio
{
    public class NamedPipeReadWrite2
    {
        private string inPipeName = "";
        private string inServer = "";
        public bool goodStatus = true;
        PipeOptions options = PipeOptions.Asynchronous;

        /// <summary>
        /// An empty pipe name does not throw. It sets goodStatus to false and fills message, and
        /// callers have to check these.
        /// </summary>
        public NamedPipeReadWrite2(string pipeName, string server, out string message)
        {
            message = "";
            inPipeName = pipeName;
            inServer = server;

            // "." denotes the local computer for NamedPipeClientStream, so an empty server name
            // means a same-machine pipe.
            if (inServer == "")
                inServer = ".";

            if (inPipeName == "")
            {
                message = "Named pipe is missing";
                goodStatus = false;
            }
        }

        public bool Write(string data, out string message)
        {
            message = "";

            // Each call creates a fresh server instance. Exceptions from creating it or from
            // WaitForConnection are outside the try, so they propagate to the caller.
            using (NamedPipeServerStream pipeServer = new NamedPipeServerStream(inPipeName, PipeDirection.Out))
            {
                pipeServer.WaitForConnection();

                try
                {
                    // Disposing the StreamWriter also closes the pipe stream. The outer using then
                    // disposes it a second time, which streams allow.
                    using (StreamWriter sw = new StreamWriter(pipeServer))
                    {
                        // AutoFlush pushes the line into the pipe immediately instead of leaving
                        // it in the writer's buffer.
                        sw.AutoFlush = true;
                        sw.WriteLine(data);
                    }

                    return true;
                }
                // Catch the IOException that is raised if the pipe is broken or disconnected.
                catch (IOException e)
                {
                    message = e.Message;
                    return false;
                }
            }
        }

        public bool Read(out string data, out string message)
        {
            string line;
            message = data = line = "";

            try
            {
                using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(inServer, inPipeName, PipeDirection.In))
                {
                    // Connect with no timeout waits indefinitely until a matching server instance
                    // exists.
                    pipeClient.Connect();
                    // On success, message carries this informational count rather than staying
                    // empty.
                    message = "There are currently " + pipeClient.NumberOfServerInstances.ToString() + " pipe server instances open.";

                    using (StreamReader sr = new StreamReader(pipeClient))
                    {
                        // The loop body returns on the first line, so only one line is ever read.
                        // For example, if the writer sends "abc", data becomes "abc". If the
                        // stream ends with no line, ReadLine returns null, and the method returns
                        // true with data set to null.
                        while ((data = line = sr.ReadLine()) != null)
                        {
                            return true;
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed connect, ends up here: data stays "" and
                // message holds the exception text.
                message = ex.Message;
                return false;
            }
        }
    }

    /// <summary>
    /// Same fields and logic as NamedPipeReadWrite2, so a change made in one class is not picked up
    /// by the other.
    /// </summary>
    public class NamedPipeReadWrite
    {
        private string inPipeName = "";
        private string inServer = "";
        public bool goodStatus = true;
        PipeOptions options = PipeOptions.Asynchronous;

        public NamedPipeReadWrite(string pipeName, string server, out string message)
        {
            message = "";
            inPipeName = pipeName;
            inServer = server;

            if (inServer == "")
                inServer = ".";

            if (inPipeName == "")
            {
                message = "Named pipe is missing";
                goodStatus = false;
            }
        }

        public bool Write(string data, out string message)
        {
            message = "";

            // Like the other class, this blocks the calling thread until a reader connects.
            using (NamedPipeServerStream pipeServer = new NamedPipeServerStream(inPipeName, PipeDirection.Out))
            {
                pipeServer.WaitForConnection();

                try
                {
                    using (StreamWriter sw = new StreamWriter(pipeServer))
                    {
                        sw.AutoFlush = true;
                        sw.WriteLine(data);
                    }

                    return true;
                }
                // Catch the IOException that is raised if the pipe is broken or disconnected.
                catch (IOException e)
                {
                    message = e.Message;
                    return false;
                }
            }
        }

        public bool Read(out string data, out string message)
        {
            string line;
            message = data = line = "";

            try
            {
                using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(inServer, inPipeName, PipeDirection.In))
                {
                    pipeClient.Connect();
                    message = "There are currently " + pipeClient.NumberOfServerInstances.ToString() + " pipe server instances open.";

                    using (StreamReader sr = new StreamReader(pipeClient))
                    {
                        // Only the first line is returned here as well, and the remaining lines
                        // are discarded when the reader is disposed.
                        while ((data = line = sr.ReadLine()) != null)
                        {
                            return true;
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }
    }
}
