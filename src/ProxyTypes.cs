/*
 * Int proxy kinds; a numeric cast maps Socks5 (2) to ProxyType.Socks5Udp.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ProxyTypes : int
	{
		None = 0,
		Http = 1,
		Socks5 = 2
	}
}
