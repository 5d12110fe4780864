/*
 * Loads a name-list text asset once, splits its XML sections into comma-separated word pools for
 * each sex plus a shared special pool, and builds random role names from them using a layout taken
 * from DifferentManager. LoadRandomNameData must finish before getRandomName or CheckName is used,
 * because both read the pools that the load callback fills. CheckName filters typed names: it
 * keeps ASCII and common CJK characters, plus any character found in the special pool.
 */
using System;
using System.Text;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.login.rolecreate
{
	public class RoleRandomNameMode : BaseMode<RoleRandomNameMode>
	{
		private const string RANDOM_NAME_URL = "Xml/RandomName.assetbundle";

		private bool isLoaded;

		private string[] _specialName;
		private string[] _manSingleName;
		private string[] _manFirstName;
		private string[] _manSecondName;
		private string[] _womanSingleName;
		private string[] _womanFirstName;
		private string[] _womanSecondName;

		/// <summary>
		/// Held between LoadRandomNameData and the asset callback; a second call made before
		/// loading ends overwrites it.
		/// </summary>
		private Action handler;

		public RoleRandomNameMode()
		{
		}

		public void LoadRandomNameData(Action handler)
		{
			// When the pools are already loaded, the handler runs at once; otherwise it is stored
			// and run from LoadRandomNameCallback.
			if (isLoaded)
			{
				if (handler != null)
				{
					handler();
				}
				return;
			}

			this.handler = handler;

			AssetManager.Instance.LoadAsset<TextAsset>(RANDOM_NAME_URL, LoadRandomNameCallback, null, true, true);
		}

		private void LoadRandomNameCallback(TextAsset nameText)
		{
			String s = nameText.ToString();
			String d;
			// Each path walks to the first matching section and reads its text, which is split on
			// commas; two commas in a row, or a trailing comma, leave an empty entry in the pool.
			XMLNode r = (XMLNode)XMLParser.Parse(s);
			d = r.GetValue("root>0>special>0>_text");
			_specialName = d.Split(',');
			d = r.GetValue("root>0>man>0>single>0>_text");
			_manSingleName = d.Split(',');
			d = r.GetValue("root>0>man>0>first>0>_text");
			_manFirstName = d.Split(',');
			d = r.GetValue("root>0>man>0>second>0>_text");
			_manSecondName = d.Split(',');
			d = r.GetValue("root>0>women>0>single>0>_text");
			_womanSingleName = d.Split(',');
			d = r.GetValue("root>0>women>0>first>0>_text");
			_womanFirstName = d.Split(',');
			d = r.GetValue("root>0>women>0>second>0>_text");
			_womanSecondName = d.Split(',');

			isLoaded = true;

			if (handler != null)
			{
				handler();
			}
		}

		/// <summary>
		/// 获取随机名字
		/// </summary>
		public string getRandomName(int sex)
		{
			string[] s, f, ss;

			// Sex 2 picks the woman pools; any other value, including 0, picks the man pools.
			if (sex == 2)
			{
				s = _womanSingleName;
				f = _womanFirstName;
				ss = _womanSecondName;
			}
			else
			{
				s = _manSingleName;
				f = _manFirstName;
				ss = _manSecondName;
			}

			string result = string.Empty;

			//取其中的随机命名数组
			string[][] names = DifferentManager.instance.GetRandomRoleNameLayout();
			string[] roleName = names[UnityEngine.Random.Range(0, names.Length)];
			//拿一个类型命名模式来随机一个名字
			foreach (string key in roleName)
			{
				// Each layout token adds one piece: s adds a single name, d a second name, t a
				// special name, and x a first name followed by the localized separator; unknown
				// tokens add nothing. For example, a layout of x then d gives first name,
				// separator, second name.
				switch (key)
				{
					case "s":
						result += s[UnityEngine.Random.Range(0, s.Length - 1)];
						break;
					case "d":
						result += ss[UnityEngine.Random.Range(0, ss.Length - 1)];
						break;
					case "t":
						result += _specialName[UnityEngine.Random.Range(0, _specialName.Length - 1)];
						break;
					case "x":
						result += f[UnityEngine.Random.Range(0, f.Length - 1)];
						result += com.game.manager.LanguageManager.GetWord("RoleCreateView.NameSplit");
						break;
					default:
						break;
				}
			}

			// Newlines carried in from the XML text are removed from the joined name.
			var surname = result.Replace("\n", string.Empty);

			return surname;
		}
		/// <summary>
		/// 检查名字,而且只取中英文
		/// </summary>
		/// <param name="str">Name string.</param>
		public string CheckName(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return string.Empty;
			}

			StringBuilder builder = new StringBuilder();

			char[] chars = str.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				// Characters 0 to 127 and U+4E00 to U+9FA5 pass straight through; any other
				// character is kept only if some special-pool entry contains it, and is otherwise
				// dropped.
				if ((chars[i] >= (char)0x0 && chars[i] <= (char)127) || (chars[i] >= (char)0x4E00 && chars[i] <= (char)0x9FA5))
				{

				}
				else
				{
					bool flag = false;
					foreach (string t in _specialName)
					{
						if (t.Contains(string.Empty + chars[i]))
						{
							flag = true;
							break;
						}
					}
					if (false == flag)
					{
						continue;
					}
				}
				builder.Append(chars[i]);
			}
			return builder.ToString();
		}
	}
}
