/*
 * Serves one HTTP request: it reads the request path, maps it to a file under the working
 * directory, and sends that file or a 404 reply before closing.
 */
using System;
using System.IO;
using System.Text;

namespace webserver {
	partial class PageServer {
		private partial class ThreadProcessor {
			public void ProcessService() {
				try {
					byte[] buf = new byte[4096];
					int n = s.Receive(buf);
					// Only the first line of at most 4096 received bytes is used, split on spaces
					// into method, target and version.
					string[] req = Encoding.UTF8.GetString(buf, 0, n).Split('\n')[0].Split(' ');
					string path = Uri.UnescapeDataString(req[1].Split('?')[0]);
					Console.WriteLine(req[0] + " " + path);
					if (path.EndsWith("/")) path += "index.html";
					string head = "HTTP/1.0 200 OK";
					byte[] body;
					string file = Path.GetFullPath("." + path);
					// The StartsWith check limits served files to the working directory, so
					// "/../x" gets a 404.
					if (file.StartsWith(Path.GetFullPath("./")) && File.Exists(file)) body = File.ReadAllBytes(file);
					else {
						head = "HTTP/1.0 404 Not Found";
						body = Encoding.ASCII.GetBytes("404 Not Found");
					}
					s.Send(Encoding.ASCII.GetBytes(head + "\r\nContent-Length: " + body.Length + "\r\n\r\n"));
					s.Send(body);
				} catch (Exception) {
				}
				// An exception skips the reply, but this close still runs.
				s.Close();
			}
		}
	}
}
