using Jallevex.QQ.QQCore.Bean;

namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// What the client keeps of the session; OverredAdapter stores its own profile here.
	/// </summary>
	public class QQCache
	{
		private ContactInfo selfInfo;

		public ContactInfo SelfInfo
		{
			get { return this.selfInfo; }
			set { this.selfInfo = value; }
		}
	}
}
