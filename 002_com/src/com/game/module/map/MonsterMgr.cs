/*
 * The monsters on the map by id; CanSetAi lets the monsters' AI run.
 */
using com.game.vo;
using com.u3d.bases.display.character;

namespace com.game.module.map
{
    public class MonsterMgr
    {
        public static bool CanSetAi = true;

        public MonsterVo GetMonster(string id)
        {
            MonsterDisplay display = AppMap.Instance.GetMonster(id);
            // Null when the map holds no monster display with this id, otherwise the MonsterVo
            // that display carries.
            return display != null ? display.GetMeVoByType<MonsterVo>() : null;
        }

        public int LiveMonsterNumber
        {
            get
            {
                int num = 0;
                // Counted anew on each read by walking the map's monster displays; a display whose
                // CurHp has fallen to zero stays in the list but is not counted.
                foreach (MonsterDisplay display in AppMap.Instance.monsterList)
                {
                    if (display.GetMeVoByType<MonsterVo>().CurHp > 0)
                        num++;
                }
                return num;
            }
        }

        public void RemoveMonster(string id)
        {
            AppMap.Instance.remove(AppMap.Instance.GetMonster(id));
        }
    }
}
