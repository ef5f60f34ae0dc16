/*
 * Gives a concrete listener that builds a QQUser from a number, a password and the UDP choice, and
 * drives the login steps. Once connected it asks for a login token; once the adapter is ready it
 * fetches the friend list and its own info and changes status, storing the returned info as the
 * cache's own entry. Most other callbacks are empty. Adapter must be set before any callback runs,
 * since these bodies reach through it.
 */
using System;
using System.Windows.Forms;

using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Misc;
using Jallevex.QQ.QQCore.Network.Packet;

namespace Jallevex.QQ.QQCore
{
	public class OverredAdapter : UpperLayerAdapterBase
	{
		private readonly QQUser user;

		public QQUser User
		{
			get { return user; }
		}
		
		public QQCache Cache
		{
			get { return Adapter.Cache; }
		}

		public OverredAdapter(uint uin, byte[] password, bool udp)
		{
			user = new QQUser(uin, password);
			user.Udp = udp;
		}
		
		public OverredAdapter(uint uin, string password, bool udp)
		{
			user = new QQUser(uin, password);
			user.Udp = udp;
		}
	
		public override void IMReceive_Normal0(ReceiveIMHeader header, NormalIMHeader normalHeader, NormalIM normalIM)
		{
		}

		public override void IMReceive_ClusterIM0(ReceiveIMHeader header, ClusterIM clusterIM)
		{
		}

		public override void GotAllFriendList()
		{
		}

		public override void GotAllFriendOnline()
		{
		}

		/// <summary>
		/// Sends three requests in this order: the friend list, the user's own info by User.Uin,
		/// then a status change with false.
		/// </summary>
		public override void AdapterReady()
		{
			Adapter.GetFriendList();
			Adapter.SendGetUserInfoPacket(User.Uin);
			Adapter.SendChangeStatusPacket(false);
		}
	
		public override void SocketConnected()
		{
			Adapter.SendRequestLoginTokenPacket();
		}
	
		public override void LoginReply_PasswordError(string errorMessage)
		{
		}
	
		public override void GotAllFriendGrouping()
		{
		}
	
		public override void GroupNamesGot()
		{
		}
		
		public override void GroupNamesSent()
		{
		}

		public override void GetUserInfoReply(ContactInfo contactInfo)
		{			
			// The reply to the info request sent in AdapterReady lands here. Cache is read through
			// Adapter.
			Cache.SelfInfo = contactInfo;
		}
		
		public override void PacketParserFail(object sender, PacketParseException e)
		{
		}
		
		public override void SocketError(object sender, Exception ex)
		{
		}
	}
}
