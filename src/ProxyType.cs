/*
 * Int proxy kinds that split SOCKS5 into UDP (2) and TCP (3); None is 0, the default.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ProxyType : int
	{
		None = 0,
		Http = 1,
		Socks5Udp = 2,
		Socks5Tcp = 3
	}
}
