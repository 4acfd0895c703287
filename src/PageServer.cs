/*
 * Runs a web server: console output is appended to a log file, TCP port 80 is opened, and each
 * accepted socket gets its own ThreadProcessor thread. If listening fails, the error is logged and
 * shown in a message box, and the program exits. Otherwise the accept loop never ends, and the log
 * is flushed after each connection.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace webserver {
	partial class PageServer {
		private partial class ThreadProcessor {
			private Socket s; 
			/// <summary>
			/// Each processor holds exactly one client socket for its thread to serve.
			/// </summary>
			public ThreadProcessor(Socket clientSocket) {s=clientSocket;} 
		}

		[STAThread]
		static void Main(string[] args) {
			StreamWriter logStream = new StreamWriter("log.txt", true);    
			Console.SetOut(logStream);
			TcpListener wsTcp = new TcpListener(80); //Web Services 监听TCP 端口
			try {
				wsTcp.Start();
				Console.WriteLine(System.DateTime.Now.ToString());
                Console.WriteLine("7i24PWS网页发布成功启动(v3.8)");
			} catch (Exception) {
                Console.WriteLine("7i24PWS的网页发布部分不能在HTTP 80端口建立侦听，可能是你已经安装了IIS或PWS或本程序已在运行中，如果你不想再次看到此提示，请不要选\"启动网页发布功能\"。");
				MessageBox.Show("7i24PWS的网页发布部分不能在HTTP 80端口建立侦听，可能是你已经安装了IIS或PWS或本程序已在运行中，如果你不想再次看到此提示，请不要选\"启动网页发布功能\"。");
				// StreamWriter does not flush on its own by default, so the log message would stay
				// buffered past this return without this call.
				logStream.Flush();			    
				return;
			}
			logStream.Flush();			    
			Socket ws;
			ThreadProcessor processor;      
			Thread tr;
		    while (true) {
					ws = wsTcp.AcceptSocket();//等待并接受TCP连接
					processor = new ThreadProcessor(ws);//创建一个线程处理服务
					tr = new Thread(new ThreadStart(processor.ProcessService));
					tr.Start();//创建线程并异步执行服务
					logStream.Flush();			    
			}
		}
	}
}
