/*
 * Sits on the guild boss list's grid. OpenItem shows a boss on its item a second later and springs
 * the list's scroll view so that the item stands at the panel's centre, as ClimbTowerCenterOnChild
 * does for the tower's floors.
 */
using com.game.data;
using UnityEngine;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossCenterOnChild : MonoBehaviour
    {
        public float springStrength = 8f;
        private GuildBossItem _item;
        private SysGuildBossVo _vo;
        private float showTime;

        public void OpenItem(GuildBossItem item, int index, SysGuildBossVo vo)
        {
            _item = item;
            _vo = vo;
            showTime = Time.time + 1f;
        }

        private void Update()
        {
            if (_item == null || Time.time < showTime)
            {
                return;
            }
            _item.Set(_vo);
            CenterOn(_item.transform);
            _item = null;
        }

        private void CenterOn(Transform target)
        {
            UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (scrollView == null || scrollView.panel == null)
            {
                return;
            }
            Transform panelTrans = scrollView.panel.cachedTransform;
            Vector3[] corners = scrollView.panel.worldCorners;
            Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint((corners[2] + corners[0]) * 0.5f);
            if (!scrollView.canMoveHorizontally) offset.x = 0f;
            if (!scrollView.canMoveVertically) offset.y = 0f;
            offset.z = 0f;
            SpringPanel.Begin(scrollView.panel.cachedGameObject, panelTrans.localPosition - offset, springStrength);
        }
    }
}
