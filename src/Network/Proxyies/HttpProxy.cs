using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Jallevex.QQ.QQCore.Network.Proxyies
{
	/// <summary>
	/// A TCP connection through an HTTP proxy: "CONNECT host:port HTTP/1.1", with Basic
	/// authentication when credentials are given. A 2xx reply makes it connected; any other
	/// reply, such as 407, is reported through SocketError.
	/// </summary>
	internal sealed class HttpProxy : ProxySocket
	{
		public HttpProxy(IPEndPoint endPoint) : this(endPoint, null, null)
		{
		}

		public HttpProxy(IPEndPoint endPoint, string username, string password) : base(endPoint, false, username, password)
		{
		}

		protected override Socket Handshake(Socket control, string host, int port)
		{
			string target = host + ":" + port;
			string request = "CONNECT " + target + " HTTP/1.1\r\nHost: " + target + "\r\n";
			if(this.username != null)
				request += "Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(this.username + ":" + this.password)) + "\r\n";
			control.Send(Encoding.ASCII.GetBytes(request + "\r\n"));

			// The reply head is read a byte at a time, so nothing after it is taken; its body, if
			// any, is never read, as the connection is closed when the proxy refuses.
			string head = "";
			while(!head.EndsWith("\r\n\r\n"))
				head += (char)Read(control, 1)[0];
			if(!Regex.IsMatch(head, @"^HTTP/\d\.\d 2\d\d\b"))
				throw new Exception("proxy refused: " + head.Substring(0, head.IndexOf('\r')));
			return control;
		}
	}
}
