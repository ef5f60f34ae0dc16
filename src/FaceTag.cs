/*
 * Byte markers within message text; NormalIM.ReadBean acts on CustomFaceTag, CustomFaceNew and
 * CustomFaceExist.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FaceTag : byte
	{
		Default = 0x14,
		CustomFaceTag = 0x15,
		CustomFaceNew = 0x33,
		CustomFaceExist = 0x34,
		CustomFaceNewCluster = 0x36,
		CustomFaceExistCluster = 0x37,
		Unknown1 = 0x38,
		Unknown2 = 0x39
	}
}
