/*
 * Shared protocol constants that the scene code compares display types and jobs with.
 */
namespace Proto
{
    public class ProtoCommon
    {
        public class JobID
        {
            /// <summary>No player job keeps running forward in a fight (jobs are 1 to 3).</summary>
            public const byte JOB_MOVE = byte.MaxValue;
        }

        public class MonsterType
        {
            public const int MT_Pet = 402;
        }

        public class GameObjectType
        {
            public const int G_Npc = com.u3d.bases.display.EnumDisplayType.NPC;
        }
    }
}
