using System;

namespace Jallevex.QQ.QQCore.Network.Events
{
	/// <summary>
	/// An event passed to a QQEventHandler or an IQQListener.
	/// </summary>
	public class QQEvent : EventArgs
	{
	}
}
