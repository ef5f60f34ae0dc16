using System;
using Jallevex.QQ.QQCore.Misc;

namespace Jallevex.QQ.QQCore.Bean
{
    /// <summary>
    /// 可以进行碎片组装的互动对象
    /// 目前只有NormalIM与ClusterIM
    /// </summary>
    public interface Fragmentable : ICloneable
    {
		/// <summary>
		/// 碎片组装数据
		/// </summary>
		Fragments Fragments
		{
			// Holds the pieces of a message that was split across several packets until they can
			// be joined.
			get;
		}
		/// <summary>
		/// Identifies which fragments belong to the same message when putting them together.
		/// </summary>
		MessageId MessageId
		{
			get;
		}
		string Message
		{
			get;
		}
    }
}
