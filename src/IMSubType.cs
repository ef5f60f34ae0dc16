/*
 * 16-bit message subtypes; Normal (0x000B) is listed first, though several values are smaller.
 */
namespace Jallevex.QQ.QQCore
{
	public enum IMSubType : ushort
	{
		Normal = 0x000B,
		TCPRequest = 0x0001,
		AcceptTCPRequest = 0x0003,
		/// <summary>
		/// The TCP and UDP request, accept and reject codes each rise in steps of 2.
		/// </summary>
		RejectTCPRequest = 0x0005,
		UDPRequest = 0x0035,
		AcceptUDPRequest = 0x0037,
		RejectUDPRequest = 0x0039,
		NotifyIP = 0x003b,
		AreYouBehindFirewall = 0x003f,
		AreYouBehindProxy = 0x0041,
		IAmBehindProxy = 0x0042,
		NotifyFileAgentInfo = 0x004B,
		RequestCancel = 0x0049
	}
}
