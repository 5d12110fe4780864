/*
 * String identifiers for sound clips: effect cues use values in the 3000s and scene cues use
 * values in the 1000s.
 */
namespace com.game.sound
{
	public class SoundId
	{
        /// <summary>
        /// Sound_StoneEmbed, Sound_StoreSumption and Sound_StreassEquip all hold "3001", so they
        /// play the same sound. Being const, these strings are copied into compiled callers, and
        /// callers in other assemblies must be rebuilt after a change.
        /// </summary>
        public const string Sound_StoneEmbed = "3001";
        public const string Sound_StoreSumption = "3001";
        public const string Sound_ConfirmOk = "3002";
        public const string Sound_ConfirmClose = "3003";


        public const string Sound_ConfirmSel = "3004";
        public const string Sound_OpenGoldBox = "3005";
        public const string Sound_OpenCommonNewItem = "3006";
        public const string Sound_StreassEquip = "3001";
        public const string Sound_Login = "3007";

        public const string Sound_ReceieTask = "3008";
        public const string Sound_FinishTask = "3009";
        public const string Sound_CopySelect = "3010";
        public const string Sound_CopyChallenge = "3011";
        public const string Sound_CopyAwardStar = "3013";
        public const string Sound_CopyAwardCard = "3014";
        public const string Sound_CopyAwardBg = "3015";


        public const string Sound_RoleLvUp = "3028";

        public const string Sound_DoSuccess = "3017";
        public const string Sound_VatBoom1 = "3020";
        public const string Sound_VatBoom2 = "3022";
        public const string Sound_StatueBreak = "3021";
        /// <summary>
        /// These four are named only by their value, so the name and the string must change
        /// together.
        /// </summary>
        public const string Sound_3023 = "3023";
        public const string Sound_3024 = "3024";
        public const string Sound_3025 = "3025";
        public const string Sound_3026 = "3026";
        public const string Sound_Flower = "3027";

        /// <summary>
        /// Scene_ identifiers share this class with the Sound_ ones; their values, 1001 to 1007,
        /// keep them apart from the 3000s.
        /// </summary>
        public const string Scene_EnterGame = "1001";
        public const string Scene_AreaFight = "1002";
        public const string Scene_NotBoss = "1003";
        public const string Scene_Boss = "1004";
        public const string Scene_BattleWin = "1005";
        public const string Scene_BattleLose = "1006";
        public const string Scene_StartMovie = "1007";

	}
}
