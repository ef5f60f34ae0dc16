/*
 * Declares a read-only font description: a face name, a size, and bold, italic and underline
 * flags, each exposed only through a getter.
 */
using Jallevex.QQ.QQCore.Misc;
using Jallevex.QQ.QQCore.Network;
using Jallevex.QQ.QQCore.Network.Packet;
using Jallevex.QQ.QQCore.Bean;

namespace Jallevex.QQ.QQCore.Misc
{
	/// <summary>
	/// 字体描述
	/// </summary>
    public interface FontDescription
	{
		string FontName
		{
			get;
		}
		int FontSize
		{
			get;
		}
		bool Bold
		{
			get;
		}
		bool Italic
		{
			get;
		}
		bool Underline
		{
			get;
		}
	}
}
