/*
 * Renames the local player and pets through a two-step exchange with the server. Opening the name
 * view sends a name check (3/8 for the player, 38/26 for a pet). A successful check shows a
 * confirm box whose OK sends the actual rename (3/7 or 38/25) using the stored curName and, for
 * pets, the stored id. The rename reply sets the new name on the display and redraws its name
 * label, including pet labels that show the master's name. curName, id and money carry state
 * between these steps, and each new open overwrites them; a waiting view opens before each send,
 * and every reply handler closes it first.
 */
using System.IO;
using Proto;
using com.net.interfaces;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.game.manager;
using Com.Game.Module.Waiting;
using com.game.vo;
using Com.Game.Module.Trump;
using com.game.Public.Message;
using com.game.Public.Confirm;

namespace com.game.module.ChangeName
{
    class ChangeNameControl : BaseControl<ChangeNameControl>
    {
        public ChangeNameControl()
        {

        }

        /// <summary>
        /// Binds each reply command id to its handler; the check replies lead on to the rename
        /// sends.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("775", this.On3_7);
            AppNet.main.addCMD("776", this.On3_8);

            AppNet.main.addCMD("9753", this.On38_25);
            AppNet.main.addCMD("9754", this.On38_26);
        }

        private void On38_25(INetData data)
        {
            WaitingView.Instance.CloseView();
            TrumpChangeNameMsg_38_25 msg = new TrumpChangeNameMsg_38_25();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and stops; the name view stays open for another try.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            if (ChangeNameView.Instance.IsOpened)
            {
                ChangeNameView.Instance.CloseView();
            }

            // The pet may not be on the map; ResetPetName returns at once when it is null.
            PetDisplay pet = AppMap.Instance.GetPet(msg.id.ToString());
            if (pet != null) pet.GetVo().Name = msg.name;

            ResetPetName(pet);
        }

        /// <summary>
        /// 战宠改名
        /// </summary>
        private void ResetPetName(PetDisplay pet)
        {
            // Needs the pet's name object. The label gets the grade-styled pet name on the first
            // line and the master's name below it in a sub tag.
            if (pet == null || pet.Controller == null || pet.Controller.GoName == null)
            {
                return;
            }

            TrumpVo tTrumpVo = pet.GetMeVoByType<TrumpVo>();
            string str1 = TrumpLogic.GetGradeDes(tTrumpVo.pTrump.quality, pet.GetVo().Name, false) + "\n";
            string str2 = "[sub][" + tTrumpVo.MasterVo.Name + "][/sub]";
            // The master's name uses one color when the pet belongs to the local player and white
            // otherwise.
            if (tTrumpVo.MasterVo.Id == MeVo.instance.Id)
            {
                str2 = string.Format("[03cc04]{0}[-]", str2);
            }
            else
            {
                str2 = string.Format("[FFFFFF]{0}[-]", str2);
            }
            NGUITools.FindInChild<UILabel>(pet.Controller.GoName, "label").text = str1 + str2;
        }

        private void On38_26(INetData data)
        {
            WaitingView.Instance.CloseView();
            TrumpCheckChnameMsg_38_26 msg = new TrumpCheckChnameMsg_38_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The confirm text includes the money stored by OpenChangePetNameView; OK sends the
            // rename with the stored pet id and the checked name.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ChangeNameControl_100"), money), "OK_CANCEL", delegate()
            {
                WaitingView.Instance.OpenView();

                MemoryStream stream1 = new MemoryStream();
                Module_38.write_38_25(stream1, this.id, this.curName);
                AppNet.gameNet.send(stream1, 38, 25);
            });
        }

        private void On3_7(INetData data)
        {
            WaitingView.Instance.CloseView();
            RoleChangeNameMsg_3_7 msg = new RoleChangeNameMsg_3_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            PlayerDisplay display = null;
            // For the local player a success message is shown and the player's own display is
            // used.
            if (msg.id == MeVo.instance.Id)
            {
                display = AppMap.Instance.me;
                MessageManager.Show(LanguageManager.GetWord("ChangeNameControl_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                display = AppMap.Instance.GetPlayer(msg.id.ToString());
            }

            if (display != null)
            {
                display.GetVo().Name = msg.newName;
                if (display.Controller != null && display.Controller.GoName != null)
                {
                    NGUITools.FindInChild<UILabel>(display.Controller.GoName, "label").text = msg.newName;
                }

                // Pets show their master's name, so each pet label is redrawn after a player
                // rename.
                if (display.PetList != null && display.PetList.Count > 0)
                {
                    foreach (PetDisplay pdisplay in display.PetList)
                    {
                        ResetPetName(pdisplay);
                    }
                }
            }

            if (ChangeNameView.Instance.IsOpened)
            {
                ChangeNameView.Instance.CloseView();
            }
        }

        private void On3_8(INetData data)
        {
            WaitingView.Instance.CloseView();
            RoleCheckChnameMsg_3_8 msg = new RoleCheckChnameMsg_3_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // curName is the name just checked; it is shown highlighted in the confirm text.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ChangeNameControl_300"), string.Format("[1094df]{0}[-]", curName)), "OK_CANCEL", delegate()
            {
                WaitingView.Instance.OpenView();

                MemoryStream stream1 = new MemoryStream();
                Module_3.write_3_7(stream1, this.curName);
                AppNet.gameNet.send(stream1, 3, 7);
            });
        }

        public void OpenChangeMeNameView()
        {
            // No title or money is shown for the player's own rename.
            ChangeNameView.Instance.OpenView(delegate(string st)
            {
                curName = st;
                WaitingView.Instance.OpenView();

                MemoryStream stream = new MemoryStream();
                Module_3.write_3_8(stream, st);
                AppNet.gameNet.send(stream, 3, 8);
            }, null, 0);
        }

        /// <summary>
        /// State kept between the check request and the confirmed rename.
        /// </summary>
        string curName;
        int money;
        uint id;
        public void OpenChangePetNameView(uint id, int money)
        {
            this.id = id;
            this.money = money;

            ChangeNameView.Instance.OpenView(delegate(string st)
            {
                curName = st;
                WaitingView.Instance.OpenView();

                MemoryStream stream = new MemoryStream();
                // The lambda captures the id parameter, which holds the same value as the field
                // set above.
                Module_38.write_38_26(stream, id, st);
                AppNet.gameNet.send(stream, 38, 26);
            }, LanguageManager.GetWord("ChangeNameControl_400"), money);
        }
    }
}
