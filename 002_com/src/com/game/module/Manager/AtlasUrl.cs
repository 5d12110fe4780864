/*
 * Constant asset bundle paths, each followed by the atlas name or names used with it; the common
 * and title icons also have a _Gray name next to the normal one.
 */
namespace Com.Game.Module.Manager
{
	public class AtlasUrl
	{
		public const string ExperienceURl = "UI/Experience/ExperienceAtlas.assetbundle";
		public const string Experience = "ExperienceAtlas";
		public const string CommonIconHold = "UI/Icon/CommonIcon/CommonIconHold.assetbundle";
		public const string CommonIconNormal = "CommonIcon";
		public const string CommonIconGray = "CommonIcon_Gray";
		public const string MonsterHeadIconURL = "UI/Icon/MonsterHeadIcon/MonsterHeadAtlas.assetbundle";
		public const string MonsterHeadIcon = "MonsterHeadAtlas";
		public const string TitleIconHold = "UI/Icon/TitleIcon/TitleHoldAtlas.assetbundle";
		public const string TitleIconNormal = "TitleIcon";
		public const string TitleIconGray = "TitleIcon_Gray";
	}
}
