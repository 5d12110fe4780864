/*
 * Plays the hero's voice lines by speech id; the assassin (JOB_MOYING) speaks its death line (21).
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.vo;

namespace Com.Game.Speech
{
    /// <summary>
    /// Only id 21 has a command, set once in the private constructor. PlaySpeech ignores every
    /// other id, and the command's own Play may still skip for cooldown or chance.
    /// </summary>
    public class SpeechMgr
    {
        public static readonly SpeechMgr Instance = new SpeechMgr();
        private readonly Dictionary<int, BaseCommand> commands = new Dictionary<int, BaseCommand>();

        private SpeechMgr()
        {
            commands[21] = new AssassinDeadCommand();
        }

        public bool IsAssassinSpeech
        {
            // Compares MeVo's job byte with the assassin's job constant.
            get { return MeVo.instance.job == (byte)PlayerConst.PlayerJobConst.JOB_MOYING; }
        }

        public void PlaySpeech(int id)
        {
            BaseCommand command;
            if (commands.TryGetValue(id, out command))
            {
                command.Play();
            }
        }
    }
}
