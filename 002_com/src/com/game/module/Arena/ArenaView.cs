/*
 * Lists up to three challengers, asking for a fresh list on each open. A click sends a challenge
 * for the slot's hero, and the reply moves the player into the arena.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Arena
{
    public class ArenaView : BaseView<ArenaView>
    {
        public override string url
        {
            get { return "UI/Arena/ArenaView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// The view holds slots named "0" to "2"; their names serve as indexes into the challenger
        /// list.
        /// </summary>
        private const int SLOTS = 3;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
            for (int i = 0; i < SLOTS; i++)
            {
                // Every challenge button shares one handler, which finds its slot through the
                // button's parent.
                FindInChild<Button>("challengers/" + i + "/btn_challenge").onClick = ChallengeOnClick;
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ArenaMode>.Instance.RequestChallengers();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ArenaMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ArenaMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>Fills a slot for each of the nearest challengers and hides the slots left over.</summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code != Singleton<ArenaMode>.Instance.UPDATE_CHALLENGERS)
            {
                return;
            }
            List<PHeroes> list = Singleton<ArenaMode>.Instance.challengers;
            // With 2 challengers, slots 0 and 1 are filled and shown, and slot 2 is hidden.
            for (int i = 0; i < SLOTS; i++)
            {
                GameObject slot = FindChild("challengers/" + i);
                slot.SetActive(i < list.Count);
                if (i < list.Count)
                {
                    FindInChild<UILabel>("challengers/" + i + "/name").text = list[i].name;
                    FindInChild<UILabel>("challengers/" + i + "/rank").text = string.Format(LanguageManager.GetWord("ArenaView_100"), list[i].rank);
                    FindInChild<UILabel>("challengers/" + i + "/fight").text = list[i].fightNum.ToString();
                }
            }
        }

        private void ChallengeOnClick(GameObject go)
        {
            // The parent's name must parse as an int, or int.Parse throws.
            int index = int.Parse(go.transform.parent.name);
            Singleton<ArenaMode>.Instance.Challenge(Singleton<ArenaMode>.Instance.challengers[index]);
        }

        public void OpenArenaMainView()
        {
            // Setting the count to 0 clears the red point (ShowTips turns false) before the view
            // opens.
            Singleton<ArenaMode>.Instance.SetNewBeChallenged(0);
            OpenView();
        }
    }
}
