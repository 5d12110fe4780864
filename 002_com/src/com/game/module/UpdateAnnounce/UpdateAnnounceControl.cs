/*
 * Downloads announcement text from the model's URL in a coroutine and stores it in
 * UpdateAnnounceMode, then offers to show it. The window takes its title and content from that
 * model, so it shows whatever was last saved.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using com.game;	
using com.game.Public.Confirm;
using com.game.vo;
using com.net;
using Proto;
using com.u3d.bases.debug;
using com.game.Public.Message;
using com.u3d.bases.display.character;
using com.game.module.test;
using com.game.manager;

namespace Com.Game.Module.UpdateAnnounce {
    public class UpdateAnnounceControl : com.game.module.test.BaseControl <UpdateAnnounceControl>{
        public UpdateAnnounceControl ()
        {
        }

        public void GetAnnounce ()
        {
            CoroutineManager.StartCoroutine(RequestServerInfo(Singleton<UpdateAnnounceMode>.Instance.URL), true);
        }

        /// <summary>
        /// A click always shows the window; otherwise it shows only when the model's
        /// CanShowAnnounce allows it, as after a download.
        /// </summary>
        public void ShowAnnounce (bool bClick)
        {
            if (bClick || Singleton<UpdateAnnounceMode>.Instance.CanShowAnnounce)
            {
                Singleton<UpdateAnnounceView>.Instance.ShowWindow (Singleton<UpdateAnnounceMode>.Instance.Title, Singleton<UpdateAnnounceMode>.Instance.Content);
            }
        }

        private IEnumerator RequestServerInfo(string url)
        {
            WWW request = new WWW(url);
            yield return request;
            // When the download reports an error, nothing is saved or shown.
            if (request.error == null)
            {
                string txt = request.text;
                Singleton<UpdateAnnounceMode>.Instance.SaveAnnounce(txt);
                request.Dispose();
                ShowAnnounce (false);
            }
            else
            {
                request.Dispose();
            }
        }
    }
}
