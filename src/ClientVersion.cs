/*
 * Lists 16-bit client build codes, most tagged with a DescriptionAttribute that holds a display
 * label, many of them in Chinese. Labels repeat across codes, and some codes repeat across
 * members, so neither a label nor a value always identifies a single member. Declaration order
 * loosely follows descending value but is not a sort key.
 */
using System.ComponentModel;

namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// The ushort base means each value must fit in 0 to 0xFFFF; all listed ones do.
	/// </summary>
	public enum ClientVersion : ushort
	{
		/// <summary>
		/// ToString and Enum.GetName return member names, so these labels must be read from the
		/// attribute through reflection.
		/// </summary>
		[Description("QQ 2007")]
		QQ2007 = 0x111B,
		[Description("QQ 2005 beta 2")] 
		QQ2005_Beta2 = 0x0D51,
		[Description("QQItaly beta 2")]
		QQItaly_Beta2 = 0x0D41,
		/// <summary>
		/// TM2005_Beta1_Again and TM2005_Beta1 carry the same label with different codes. Other
		/// _Again members follow the same pattern, so looking up a code by its label can find
		/// several.
		/// </summary>
		[Description("TM2005 beta 1")] 
		TM2005_Beta1_Again = 0x0D38,
		[Description("TM2005 beta 1")]
		TM2005_Beta1 = 0x0D36,
		[Description("TM2005 beta 1 内测版")]
		TM2005_Beta1_Internal = 0x0D32,
		[Description("QQ2005 beta 1 0404")]
		QQ2005_Beta1_Build0404 = 0x0D05,
		[Description("QQ2005 beta 1")]
		QQ2005_Beta1_Again = 0x0D03,
		[Description("QQ2005 beta 1")]
		QQ2005_Beta1 = 0x0D01,
		[Description("QQ2005 春节贺岁版")]
		QQ2005_SpringFestival = 0x0C57,
		[Description("QQ2005 春节贺岁版（泄漏）")]
		QQ2005_SpringFestivalLeaked = 0x0C51,
		[Description("QQ2004II 繁体中文版")]
		QQ2004II_CHT = 0x0C4F,
		[Description("QQ2004II 英文版")]
		QQ2004II_EN = 0x0C4D,
		[Description("QQ2004II")]
		QQ2004II = 0x0C49,
		[Description("TM 3.0 build 0328")]
		TM_3_0BUILD0328_Again = 0x0C48,
		[Description("QQ2004II beta 3")]
		QQ2004II_Beta3_Again3 = 0x0C47,
		[Description("TM 3.0 build 0328")]
		TM_3_0BUILD0328 = 0x0C46,
		[Description("QQ2004II beta 3")]
		QQ2004II_Beta3_Again2 = 0x0C45,
		[Description("QQ2004II beta 3")]
		QQ2004II_Beta3_Again = 0x0C43,
		[Description("TM 3.0 beta 3 build 0120")]
		TM3_0_Beta3_Build_0120 = 0x0C42,
		[Description("QQ2004II beta 3")]
		QQ2004II_Beta3 = 0x0C41,
		[Description("TM 3.0 build 1209")]
		TM3_0_Build_1209 = 0x0C3E,
		[Description("银河证券TM 3.0")]
		TM_3_0_YinheZhengquan = 0x0C3C,
		[Description("TM 3.0 build 1115")]
		TM3_0_Build_1115 = 0x0C3A,
		[Description("QQ2004II Beta2")]
		QQ2004II_Beta2 = 0x0C39,
		[Description("TM3.0 国泰君安版 Build 1020")]
		TM_3_0_GuotaiJunan_Build_1020 = 0x0C36,
		[Description("QQ2004 SP1 南大小百合版")]
		QQ2004_SP1_NJU_Lily_Again = 0x0C35,
		[Description("TM3.0 build 0928")]
		TM_3_0_build_0928 = 0x0C34,
		[Description("QQ2004II beta 1")]
		QQ2004II_Beta1 = 0x0C33,
		[Description("QQ2004 CSDN")]
		QQ2004_CSDN = 0x0C31,
		[Description("QQ2004 SP1 南大小百合版")]
		QQ2004_SP1_NJU_Lily = 0x0C2F,
		[Description("QQ2004 SP1 build 0928")]
		QQ2004_SP1_Build_0928 = 0x0C2D,
		[Description("QQ2004 SP1 build 0921")]
		QQ2004_SP1_Build_0921 = 0x0C2B,
		[Description("QQ2004 Nokia3220版")]
		QQ2004_Nokia3220 = 0x0C29,
		[Description("QQ2004 南大小百合版")]
		QQ2004_NJU_Lily = 0x0C27,
		[Description("QQ2004 英文版")]
		QQ2004_EN = 0x0C25,
		[Description("QQ2004 繁体版")]
		QQ2004_CHT = 0x0C24,
		[Description("YamQQ 2004")]
		YamQQ_2004_ = 0x0C23,
		[Description("买卖通TM 1.0 build 0921")]
		MaiMaiTong_TM_1_0_Build_0921 = 0x0C22,
		[Description("QQ2004")]
		QQ2004 = 0x0C21,
		[Description("QQ2004 build 0830")]
		QQ2004_Build_0830 = 0x0C1F,
		[Description("Vnet-QQ 正式版")]
		Vnet_QQ = 0x0C19,
		[Description("TM2.5 build 0728")]
		TM2_5_Build_0728_Again = 0x0C16,
		[Description("QQ2004 奥运特别版 build 0811")]
		QQ2004_Olympic_Build_0811 = 0x0C15,
		[Description("TM2.5 Build 0728")]
		TM2_5_Build_0728 = 0x0C14,
		[Description("QQ2004 奥运特别版")]
		QQ2004_Olympic = 0x0C13,
		[Description("TM2.5 beta")]
		TM2_5_beta_Again = 0x0C12,
		[Description("QQ2004 beta")]
		QQ2004_beta = 0x0C11,
		/// <summary>
		/// 0x0C0F is declared before 0x0C10, with 0x0C0D and 0x0C0B after it, so declaration order
		/// is not strictly descending; sort by value where order matters.
		/// </summary>
		[Description("QQ2004 beta 泄漏版")]
		QQ2004_beta_Leaked = 0x0C0F,
		[Description("TM2.5 beta")]
		TM2_5_beta = 0x0C10,
		[Description("QQ2004 预览版")]
		QQ2004_Preview = 0x0C0D,
		[Description("QQ2004 内测版")]
		QQ2004_Alpha = 0x0C0B,
		[Description("TM2.0 build 0525")]
		TM2_0_Build_0525 = 0x0B48,
		[Description("TM2.0 beta")]
		TM2_0_Beta = 0x0B46,
		[Description("QQ2003III 繁体/英文")]
		QQ2003III_CHT_EN = 0x0B39,
		[Description("MyIM 2004 preview")]
		MyIM_2004_Preview = 0x0B38,
		[Description("QQ2003III build 0311")]
		QQ2003III_Build_0311 = 0x0B37,
		[Description("QQ2003III build 0306")]
		QQ2003III_Build_0306 = 0x0B36,
		[Description("QQ2003III build 0304")]
		QQ2003III_Build_0304 = 0x0B35,
		[Description("QQ2003III build 0216")]
		QQ2003III_Build_0216 = 0x0B33,
		[Description("QQ2003III build 0117")]
		QQ2003III_Build_0117 = 0x0B2F,
		[Description("QQ2003III build 0115")]
		QQ2003III_Build_0115 = 0x0B2D,
		[Description("TM1.0 build 0305")]
		TM1_0_Build_0305 = 0x0B2C,
		[Description("QQ2003III beta 4 0105")]
		QQ2003III_Beta4_0105 = 0x0B2B,
		[Description("TM1.0 build 0116")]
		TM1_0_Build_0116 = 0x0B2A,
		[Description("QQ2003III beta 4")]
		QQ2003III_Beta4 = 0x0B29,
		[Description("TM1.0 build 0106")]
		TM1_0_Build_0106 = 0x0B1E,
		[Description("QQ2003III beta 3")]
		QQ2003III_beta3 = 0x0B19,
		[Description("QQ2003III beta 2")]
		QQ2003III_beta2 = 0x0B17,
		[Description("QQ2003III beta 1")]
		QQ2003III_beta1 = 0x0B15,
		[Description("QQ2003 build 0925 EN")]
		QQ2003_Build_0925_EN = 0x0B08,
		[Description("QQ2003II")]
		QQ2003II = 0x0B07,
		[Description("QQ2003II beta")]
		QQ2003II_beta = 0x0B05,
		[Description("QQ2003II beta 0925")]
		QQ2003II_beta_0925 = 0x0B01,
		/// <summary>
		/// This member keeps the 0x0Axx pattern of its neighbours, while the next two use 0x14xx
		/// values far above the rest of this run.
		/// </summary>
		[Description("QQ2003 build 0805/0808")]
		QQ2003_Build_0805_0808_Again2 = 0x0A1D,
		/// <summary>
		/// 0x1435 is also assigned to QQ2003_Build_0805, and 0x1438 to QQ2003_Build_0808, so those
		/// pairs are equal values. Enum.GetName and ToString return one of the names for such a
		/// value, and which one is not specified.
		/// </summary>
		[Description("QQ2003 build 0805/0808")]
		QQ2003_Build_0805_0808_Again = 0x1435,
		[Description("QQ2003 build 0805/0808")]
		QQ2003_Build_0805_0808 = 0x1438,
		[Description("QQ2003 beta 4")]
		QQ2003_beta4_Again = 0x0A1C,
		[Description("QQ2003 beta 4")]
		QQ2003_beta4 = 0x0A1B,
		[Description("QQ2003 beta 3")]
		QQ2003_beta3_Again = 0x0A1A,
		[Description("QQ2003 beta 3")]
		QQ2003_beta3 = 0x0A19,
		[Description("QQ2003 beta 2")]
		QQ2003_beta2 = 0x0A15,
		[Description("QQ2003 beta 1")]
		QQ2003_beta1_Again = 0x0A14,
		[Description("QQ2003 preview 4")]
		QQ2003_Preview4_Again = 0x0A13,
		[Description("QQ2003 beta 1")]
		QQ2003_beta1 = 0x0A11,
		[Description("QQ2003 preview 4")]
		QQ2003_Preview4 = 0x0A0D,
		[Description("QQ2003 preview 3")]
		QQ2003_Preview3 = 0x0A05,
		[Description("QQ2003 preview 2")]
		QQ2003_Preview2 = 0x0A03,
		[Description("QQ2003 preview 1")]
		QQ2003_Preview1 = 0x0A01,
		/// <summary>
		/// This duplicates QQ2003_Build_0805_0808, and the next member duplicates
		/// QQ2003_Build_0805_0808_Again. Their labels differ, so the label shown for the value
		/// depends on which member name the lookup returns.
		/// </summary>
		[Description("QQ2003 build 0808")]
		QQ2003_Build_0808 = 0x1438,
		[Description("QQ2003 build 0805")]
		QQ2003_Build_0805 = 0x1435,
		[Description("QQ2000B build 0305")]
		QQ2000B_Build_0305_Again2 = 0x0922,
		[Description("QQ2000B build 0305")]
		QQ2000B_Build_0305_Again = 0x091F,
		[Description("QQ2000B build 0305")]
		QQ2000B_Build_0305 = 0x091D,
		[Description("QQ2000C build 1230/1230b")]
		QQ2000C_Build_1230_1230b = 0x0909,
		[Description("QQ2000C build 1230 beta 3")]
		QQ2000C_Build_1230_Beta3 = 0x0908,
		[Description("QQ2000C build 1230 beta 2")]
		QQ2000C_Build_1230_Beta2 = 0x0905,
		[Description("QQ2000C build 0825/0825 beta 2")]
		QQ2000C_Build_0825_0825_Beta2 = 0x0816,
		[Description("QQ2000C build 0825 beta 1")]
		QQ2000C_Build_0825_Beta1 = 0x0815,
		[Description("QQ2000C build 0825 demo 2")]
		QQ2000C_Build_0825_Demo2 = 0x0814,
		[Description("网游版QQ 1.0 beta 2")]
		NetGame_QQ_1_0_Beta2 = 0x0812,
		[Description("网游版QQ 1.0 beta 1")]
		NetGame_QQ_1_0_Beta1 = 0x0811,
		[Description("凯旋内置QQ")]
		KaixuanQQ = 0x0810,
		[Description("QQ2000C build 0630C")]
		QQ2000C_Build_0630C = 0x0801,
		[Description("QQ2000C build 0630/0630b")]
		QQ2000C_Build_0630_0630b = 0x0800,
		[Description("QQ2000C build 0510")]
		QQ2000C_Build_0510 = 0x0730,
		[Description("QQ2000C build 0305b")]
		QQ2000C_Build_0305b = 0x072E,
		[Description("QQ2000C build 0305")]
		QQ2000C_Build_0305 = 0x072D,
		[Description("QQ2000C build 0125")]
		QQ2000C_Build_0125 = 0x0723,
		[Description("QQ2000C build 0105")]
		QQ2000C_Build_0105 = 0x0722,
		[Description("QQ2000C build 1220")]
		QQ2000C_Build_1220 = 0x0721,
		[Description("QQ2000C build 1205")]
		QQ2000C_Build_1205 = 0x071F,
		[Description("QQ2000C build 1025")]
		QQ2000C_Build_1025 = 0x0714,
		/// <summary>
		/// WapQQ and the zero-valued members below it are the lowest codes. A received value that
		/// matches no member still converts by cast, and ToString shows it as a number.
		/// </summary>
		[Description("WAP上网")]
		WapQQ = 0x0600,
		/// <summary>
		/// MobileQQ and Server0000 both equal 0, which is also default(ClientVersion), so an unset
		/// field compares equal to both.
		/// </summary>
		[Description("移动QQ")]
		MobileQQ = 0x0000,
		/// <summary>
		/// Server0100, Server0000 and Agent have no Description, so a label lookup for them finds
		/// no attribute and needs a fallback such as the member name.
		/// </summary>
		Server0100 = 0x0100,
		Server0000 = 0x0000,
		Agent = 0x04D1 //1233
	}
}
