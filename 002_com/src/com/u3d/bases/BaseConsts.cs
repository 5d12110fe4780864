/*
 * Values of the config tables that the base controllers test: quality 3 marks a boss monster.
 */
namespace com.u3d.bases
{
    public class BaseConsts
    {
        public const int NPC_QUALITY_BOSS = 3;
    }
}
