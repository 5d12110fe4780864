/*
 * Decides whether a chat message looks like advertising by how many of its characters appear in a
 * localized sample string. Short messages are cleared early. The rest are reduced to letters,
 * digits, CJK ideographs and a few listed code points, and the share of sample characters decides.
 * All state is static.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;

namespace com.game.utils
{
	public class ChatFilterUtil
	{
		public ChatFilterUtil ()
		{
		}
		
		/// <summary>
		/// Evaluating this initializer calls init when the class is first used; the fields below
		/// have no initializers, so they keep what init set.
		/// </summary>
		private static int i = init();
		
		private static string wordsHistory ;
		private static List<int> wordsLenVec ;
		private static int SAMPLE_LEN = 10;
		
		private static int MIN_WORD_LEN_1 = 3;
		
		private static int MIN_WORD_LEN_2 = 12;
		
		private static int MIN_REPEAT_LEN_1 = 5;
		
		private static float MAX_SIMILARITY = 0.75f;
		private static string ADVERTISEMENT_SAMPLE = LanguageManager.GetWord("ChatFilterUtil_100");
		
		private static string NAME_ADVERTISEMENT_SAMPLE = LanguageManager.GetWord("ChatFilterUtil_200");

		private static int MAX_CHAT_LIMIT_TIMES=AppConst.DAY_SECS*4;
		
		private static int init()
		{
			wordsHistory = string.Empty;
			wordsLenVec = new List<int> ();
			return 0;
		}
		
		
		
		/// <summary>
		/// Null input throws on Length. Messages of 3 to 12 characters go on only if they contain a
		/// CJK character from the sample. For example, 20 kept characters with 16 in the sample
		/// give 0.8, above 0.75, so true; 40 kept characters with 15 give 0.375 but reach 15, also
		/// true.
		/// </summary>
		public static bool isAdvertisement(string words)
		{
			if(words.Length < MIN_WORD_LEN_1)
			{
				return false;
			}
			if(words.Length >= MIN_WORD_LEN_1 && words.Length <= MIN_WORD_LEN_2 && !isContainChineseAdvertisementWords(words))
			{
				return false;
			}
			
			int variant = 0;
			string filterWord = filterUnNormalWords(words);
			int i;
			for(i = 0; i < filterWord.Length; i++)
			{
				if(ADVERTISEMENT_SAMPLE.IndexOf(filterWord[i]) != -1)
				{
					variant ++;
				}
				
			}
			
			
			if(filterWord.Length == 0)
				return false;
			
			if((float)variant / filterWord.Length > MAX_SIMILARITY || variant >= 15)
			{
				return true;
			}
			
			
			return false;
		}
		
		
		private static bool isContainChineseAdvertisementWords(string words)
		{
			int i;
			for(i = 0; i < words.Length; i++)
			{
				if(isChinese(words[i]) && ADVERTISEMENT_SAMPLE.IndexOf(words[i]) != -1)
				{
					return true;
				}
			}
			return false;
		}
		
		private static string updateHistory(string words)
		{
			return string.Empty;
		}
		
		
		
		
		
		//过滤非正常语句，取出坏词
		private static  bool isNormalWord(char charCode)
		{
			// 19968 to 40891 is U+4E00 to U+9FBB, the same range containChinese writes in hex.
			if(charCode >= 19968 && charCode <= 40891)  //中文
			{
				return true;
			}
			if(charCode >= 65 && charCode <= 90
			   || charCode >= 97 && charCode <= 122)  //大小写英文
			{
				return true;
			}
			if(charCode >= 48 && charCode <= 57)  //数字
			{
				return true;
			}
			if(charCode >= 9352 && charCode <= 9360) // 圆圈数字
			{
				return true;
			}
			if(charCode >= 65296 && charCode <= 65305) //全角数字
			{
				return true;
			}
			
			if(charCode == 65337 || charCode == 65369 || charCode == 65329 || charCode == 65361) //特殊字符
			{
				return true;
			}
			if(charCode == 12304 || charCode == 12305 || charCode == 91 || charCode == 93)
			{
				return true;
			}
			
			return false;
		}
		
		
		public static bool isChinese(char charCode)
		{
			if(charCode >= 19968 && charCode <= 40891) //中文
			{
				return true;
			}
			return false;
		}
		
		private static string filterUnNormalWords(string words)
		{
			string filterWords = string.Empty;
			
			int i = 0;
			i = 0;
			for(; i < words.Length;i ++ )
			{
				if(isNormalWord(words[i]))
				{
					filterWords = filterWords + words[i];
				}
			}		
			
			return filterWords;
		}
		
		public static bool containChinese(string words)
		{
			
			int i = 0;
			i = 0;
			for(; i < words.Length; i ++)
			{
				if(words[i] >= 0x4E00 && words[i] <= 0x9FBB)
				{
					
					return true;
				}
			}
			return false;
		}
	}
}
