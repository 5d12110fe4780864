/*
 * Collects static helpers shared by UI code. Some look up localized words or sprite names for
 * attribute types, item colours, ranks and element ids. Others return NGUI colour-tag formats
 * keyed by star, VIP or value bands. There is gray and normal atlas swapping for sprites and
 * buttons, time formatting into labels, and paging that clones item groups and page dots to fit an
 * item count. The helpers keep no state and work only on their arguments; SetButtonState and
 * UpdateItemAndPoint build on ChangeGrayShader, ChangeNormalShader and CloneObj.
 */
namespace com.game.Public.UICommon
{
    using com.game.consts;
    using com.game.manager;
    using System;
    using UnityEngine;

    public class UIUtils
    {
        public const string BigBlueButtonBackground = "";
        public const string BigBlueButtonHighlight = "";
        public const string BigGreenButtonBackground = "anniulv";
        public const string BigGrennButtonHighlight = "anniulv1";
        public const string BigYellowButtonBackground = "danh1";
        public const string BigYellowButtonHighlight = "danh";
        public const string SmallBlueButtonBackground = "anniul";
        public const string SmallBlueButtonHighlight = "anniul1";
        public const string SmallGrayButtonBackground = "anniuhui1";
        public const string SmallGrayButtonHighlight = "anniuhui2";
        public const string SmallGreenButtonBackground = "ann1";
        public const string SmallGreenButtonHighlight = "ann11";
        public const string SmallYellowButtonBackground = "anniuh1";
        public const string SmallYellowButtonHighlight = "anniuh";

        /// <summary>
        /// Maps attribute type codes 1 to 22 to localized names; any other code returns an empty
        /// string.
        /// </summary>
        public static string ChangeAttrTypeToString(byte type)
        {
            string str = string.Empty;
            switch (type)
            {
                case 5:
                    return LanguageManager.GetWord("UIUtils_100");

                case 6:
                    return LanguageManager.GetWord("UIUtils_200");

                case 13:
                    return LanguageManager.GetWord("UIUtils_300");

                case 15:
                    return LanguageManager.GetWord("UIUtils_400");

                case 16:
                    return LanguageManager.GetWord("UIUtils_500");

                case 22:
                    return LanguageManager.GetWord("UIUtils_600");

                case 12:
                    return LanguageManager.GetWord("UIUtils_700");

                case 14:
                    return LanguageManager.GetWord("UIUtils_800");

                case 17:
                    return LanguageManager.GetWord("UIUtils_900");

                case 20:
                    return LanguageManager.GetWord("UIUtils_1000");

                case 18:
                    return LanguageManager.GetWord("UIUtils_1100");

                case 11:
                    return LanguageManager.GetWord("UIUtils_1200");

                case 21:
                    return LanguageManager.GetWord("UIUtils_1300");

                case 19:
                    return LanguageManager.GetWord("UIUtils_1400");

                case 7:
                    return LanguageManager.GetWord("UIUtils_1500");

                case 8:
                    return LanguageManager.GetWord("UIUtils_1600");

                case 9:
                    return LanguageManager.GetWord("UIUtils_1700");

                case 10:
                    return LanguageManager.GetWord("UIUtils_1800");

                case 1:
                    return LanguageManager.GetWord("UIUtils_1900");

                case 2:
                    return LanguageManager.GetWord("UIUtils_2000");

                case 3:
                    return LanguageManager.GetWord("UIUtils_2100");

                case 4:
                    return LanguageManager.GetWord("UIUtils_2200");
            }
            return str;
        }

        public static GameObject CloneObj(Transform obj)
        {
            // Instantiate places the copy at these values in world space with no parent, so the
            // local position, rotation and scale are set again after reparenting under obj's
            // parent.
            GameObject obj2 = UnityEngine.Object.Instantiate(obj.gameObject, obj.localPosition, obj.localRotation) as GameObject;
            obj2.transform.parent = obj.parent;
            obj2.transform.localPosition = obj.localPosition;
            obj2.transform.localRotation = obj.localRotation;
            obj2.transform.localScale = obj.localScale;
            return obj2;
        }

        public static int GetChildIndex(GameObject go, GameObject child)
        {
            // Returns -1 for a null argument or when child is not a direct child of go; otherwise
            // returns its sibling index.
            if ((child == null) || (go == null))
            {
                return -1;
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).Equals(child.transform))
                {
                    return i;
                }
            }
            return -1;
        }

        public static string GetFiveImageName(int id)
        {
            return ("five" + id);
        }

        /// <summary>
        /// Colours 1 to 7 pick frames; any other value gets the same frame as 1.
        /// </summary>
        public static string getItemFrameNameByColor(int color)
        {
            switch (color)
            {
                case 1:
                    return "frame_item_W";

                case 2:
                    return "frame_item_G";

                case 3:
                    return "frame_item_B";

                case 4:
                    return "frame_item_P";

                case 5:
                    return "frame_item_O";

                case 6:
                    return "frame_item_R";

                case 7:
                    return "frame_item_Y";
            }
            return "frame_item_W";
        }

        /// <summary>
        /// Ranks 1 to 3 have sprites; other ranks give an empty name.
        /// </summary>
        public static string GetRankSpriteName(byte rank = 1)
        {
            switch (rank)
            {
                case 1:
                    return "icon_LVone";

                case 2:
                    return "icon_LVtwo";

                case 3:
                    return "icon_LVthree";
            }
            return string.Empty;
        }

        /// <summary>
        /// isGray overrides the band. Otherwise the bands are up to 4, 5–8, 9–12, 13–16 and 17, so
        /// e.g. vip 10 uses the third tag; above 17 the result is an empty string.
        /// </summary>
        public static string GetVipString(int vip, bool isGray = false)
        {
            if (isGray)
            {
                return (string.Format("[a3a3a3]{0}[-]", "VIP" + vip));
            }
            if (vip <= 4)
            {
                return (string.Format("[03cc04]{0}[-]", "VIP" + vip));
            }
            if (vip <= 8)
            {
                return (string.Format("[1094df]{0}[-]", "VIP" + vip));
            }
            if (vip <= 12)
            {
                return (string.Format("[B258F7]{0}[-]", "VIP" + vip));
            }
            if (vip <= 0x10)
            {
                return (string.Format("[ff7616]{0}[-]", "VIP" + vip));
            }
            if (vip <= 0x11)
            {
                return (string.Format("[FED600]{0}[-]", "VIP" + vip));
            }
            return string.Empty;
        }

        /// <summary>
        /// The star bands (up to 2, 3–5, 6–8, 9–11, and above) share their cut points with
        /// polishAttrColor; e.g. star 7 falls in the third band.
        /// </summary>
        public static string polishAttrColorFormat(int star)
        {
            if (star <= 2)
            {
                return "[FFFFFF]{0}[-]";
            }
            if (star <= 5)
            {
                return "[03cc04]{0}[-]";
            }
            if (star <= 8)
            {
                return "[1094df]{0}[-]";
            }
            if (star <= 11)
            {
                return "[B258F7]{0}[-]";
            }
            return "[ff7616]{0}[-]";
        }

        public static Color polishAttrColor(int star)
        {
            if (star <= 2)
            {
                return ColorConst.WHITE_COLOR;
            }
            if (star <= 5)
            {
                return ColorConst.GREEN_COLOR;
            }
            if (star <= 8)
            {
                return ColorConst.BLUE_COLOR;
            }
            if (star <= 11)
            {
                return ColorConst.PURPLE_COLOR;
            }
            return ColorConst.ORANGE_COLOR;
        }

        public static string ElementName(int elem)
        {
            // Element names come from the localization key Common.Element followed by the id.
            string key = "Common.Element" + elem;
            return LanguageManager.GetWord(key);
        }

        /// <summary>
        /// Below 60, 60 to 100 inclusive, and above 100 each get their own tag; e.g. 100 still
        /// takes the middle one.
        /// </summary>
        public static string ziZhiColorFormat(float num)
        {
            if (num < 60f)
            {
                return "[1094df]{0}[-]";
            }
            if (num <= 100f)
            {
                return "[B258F7]{0}[-]";
            }
            return "[ff7616]{0}[-]";
        }

        /// <summary>
        /// Switches a sprite from its normal atlas to its gray atlas and raises its depth by 500,
        /// unless a nonzero depth is given. If the sprite is already off the normal atlas, only the
        /// flag is set, so repeated calls do not keep raising the depth.
        /// </summary>
        public static void ChangeGrayShader(UISprite spr, int depth = 0)
        {
            if (spr.atlas == spr.normalAtlas)
            {
                spr.enableGrayAtlas = true;
                spr.atlas = spr.grayAtlas;
                spr.depth = (depth == 0) ? (spr.depth + 500) : depth;
            }
            else
            {
                spr.enableGrayAtlas = true;
            }
        }

        /// <summary>
        /// Mirrors ChangeGrayShader: the atlas swap and the 500 depth drop happen only when the
        /// sprite is off its normal atlas. A gray-then-normal pair with depth 0 therefore restores
        /// the original depth, e.g. 10 to 510 and back to 10.
        /// </summary>
        public static void ChangeNormalShader(UISprite spr, int depth = 0)
        {
            if (spr.atlas == spr.normalAtlas)
            {
                spr.enableGrayAtlas = false;
            }
            else
            {
                spr.enableGrayAtlas = false;
                spr.atlas = spr.normalAtlas;
                spr.depth = (depth == 0) ? (spr.depth - 500) : depth;
            }
        }

        public static Vector3 ChangeScenePosToUIPos(Transform sceneTarget)
        {
            // Finds the camera that draws the target's layer and converts viewport coordinates (0
            // to 1) into pixels centred on the screen; e.g. viewport x 0.75 on a 1280-wide screen
            // gives 320. z keeps the viewport depth.
            Camera camera = NGUITools.FindCameraForLayer(sceneTarget.gameObject.layer);
            Vector3 vector = camera.WorldToViewportPoint(sceneTarget.position);
            Vector3 vector2 = new Vector3((vector.x - 0.5f) * Screen.width, (vector.y - 0.5f) * Screen.height, vector.z);
            return vector2;
        }

        /// <summary>
        /// For a byte star, 0 gets its own band, followed by 1–3, 4–6, 7–9, and 10 and up.
        /// </summary>
        public static string wingAwakenColorFormat(byte star)
        {
            if (star <= 0)
            {
                return "[FFFFFF]{0}[-]";
            }
            if (star <= 3)
            {
                return "[03cc04]{0}[-]";
            }
            if (star <= 6)
            {
                return "[1094df]{0}[-]";
            }
            if (star <= 9)
            {
                return "[B258F7]{0}[-]";
            }
            return "[ff7616]{0}[-]";
        }

        public static void TogglePress(GameObject go, bool isPress)
        {
            UISprite sprite = NGUITools.FindInChild<UISprite>(go, "highlight");
            if (sprite != null)
            {
                // Fades the child named highlight in or out over 0.15 seconds; objects without one
                // are left alone.
                TweenAlpha.Begin(sprite.gameObject, 0.15f, isPress ? 1f : 0f);
            }
        }

        public static void SetButtonState(Transform btn, bool state, int depth)
        {
            // Enabling restores the normal colour and the collider; disabling grays the background
            // and turns the collider off so clicks are ignored. The button must have a background
            // child and a BoxCollider.
            if (state)
            {
                ChangeNormalShader(btn.FindChild("background").GetComponent<UISprite>(), depth);
                btn.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                ChangeGrayShader(btn.FindChild("background").GetComponent<UISprite>(), depth);
                btn.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public static void ShowTimeToHMS(int time, UILabel cd)
        {
            // Splits seconds into hours (3600 each), minutes and seconds, padding each part to two
            // digits; e.g. 3725 gives 01:02:05. Hours beyond 99 print in full.
            int num = time / 0xe10;
            time -= num * 0xe10;
            int num2 = time / 60;
            time -= num2 * 60;
            int num3 = time;
            string[] textArray1 = new string[10];
            textArray1[0] = (num >= 10) ? string.Empty : "0";
            textArray1[1] = num.ToString();
            textArray1[2] = ":";
            textArray1[3] = (num2 >= 10) ? string.Empty : "0";
            textArray1[4] = num2.ToString();
            textArray1[5] = ":";
            textArray1[6] = (num3 >= 10) ? string.Empty : "0";
            textArray1[7] = num3.ToString();
            cd.text = textArray1[0] + textArray1[1] + textArray1[2] + textArray1[3] + textArray1[4] + textArray1[5] + textArray1[6] + textArray1[7];
        }

        public static void ShowTimeToMS(int time, UILabel cd)
        {
            // Minutes are not capped at 59; e.g. 3725 seconds gives 62:05.
            int num = time / 60;
            time -= num * 60;
            int num2 = time;
            cd.text = ((num >= 10) ? string.Empty : "0") + num + ":" + ((num2 >= 10) ? string.Empty : "0") + num2;
        }

        public static void UpdateItemAndPoint(int itemNum, Transform itemGroups, Transform fanye, int itemNumPerGroup)
        {
            // The page count rounds up; e.g. 11 items at 4 per page gives 3 pages.
            int num = (itemNum / itemNumPerGroup) + ((itemNum % itemNumPerGroup) > 0 ? 1 : 0);
            int childCount = itemGroups.childCount;
            int oldChildCount = childCount;
            // Child "1" in both parents is the template for new pages and page dots; missing pages
            // are cloned and named by their 1-based number.
            Transform transform = itemGroups.FindChild("1");
            Transform transform2 = fanye.FindChild("1");
            while (childCount < num)
            {
                childCount++;
                GameObject obj2 = CloneObj(transform);
                obj2.name = childCount.ToString();
                GameObject obj3 = CloneObj(transform2);
                obj3.name = childCount.ToString();
            }
            // Pages beyond the count are hidden, not destroyed, so later calls can reuse them.
            for (int i = 1; i <= childCount; i++)
            {
                if (i <= num)
                {
                    itemGroups.FindChild(i.ToString()).gameObject.SetActive(true);
                    fanye.FindChild(i.ToString()).gameObject.SetActive(true);
                    for (int k = 1; k <= itemNumPerGroup; k++)
                    {
                        itemGroups.FindChild(i.ToString()).FindChild("Items/" + k).gameObject.SetActive(true);
                    }
                }
                else
                {
                    itemGroups.FindChild(i.ToString()).gameObject.SetActive(false);
                    fanye.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            Transform transform3 = itemGroups.FindChild(num.ToString());
            // Counts the items left on the last page; e.g. 11 items at 4 per page leaves 3, which
            // hides item 4 of page 3, while a full page hides none.
            int num4 = ((itemNum % itemNumPerGroup) > 0) ? (itemNum % itemNumPerGroup) : itemNumPerGroup;
            for (int j = num4 + 1; j <= itemNumPerGroup; j++)
            {
                transform3.FindChild("Items/" + j).gameObject.SetActive(false);
            }
            // The grid is repositioned after the activation changes, and the view centres on page
            // 1.
            itemGroups.GetComponent<UIGrid>().Reposition();
            itemGroups.GetComponent<UICenterOnChild>().CenterOn(itemGroups.FindChild("1"));
            // Moves the dot row left by half a cell width for each dot this call added, so the row
            // stays centred when called again, e.g. 2 dots of width 20 added to the template shift
            // it by 20, and then selects the first dot.
            fanye.localPosition = new Vector3(fanye.localPosition.x - (((float) (childCount - oldChildCount)) * fanye.GetComponent<UIGrid>().cellWidth) / 2f, fanye.localPosition.y, 0f);
            fanye.GetComponent<UIGrid>().Reposition();
            fanye.FindChild("1").GetComponent<UIToggle>().value = true;
        }
    }
}
