/*
 * Static text helpers for display. CheckStringLength and GetStr cut text to a display width in
 * which wide characters count double. GetDiaryString applies that cut to HTML while keeping image
 * and object tags whole. CheckKey wraps keywords in red font markup, and CheckNickName rejects
 * names that contain blocked words. GetDiaryString relies on CheckStringLength, which passes every
 * real cut to GetStr; no state is kept between calls.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// CheckString 的摘要说明
/// </summary>
public class CheckString
{
    public CheckString()
	{
	}
  /// <summary>
    /// 判断是否超过指定长度，如果超过则截断显示
    /// </summary>
    /// <param name="stringToCheck">当前字符串</param>
    /// <param name="maxLength">最长长度</param>
    /// <returns>截断后的字符串</returns>
  public static string CheckStringLength(string stringToCheck, int maxLength)
  {
      string result = null;
      if (stringToCheck == null)//给定的字符串为null，则返回""
      {
          return "";
      }
      if (stringToCheck.Length <= maxLength)//给定的字符串小于指定的长度，则原样返回
      {
          return stringToCheck;
      }
      if (stringToCheck.Length > maxLength && stringToCheck.IndexOf(" ") == -1)//给定的字符串大于指定的长度，并且不包含空格，则截断
      {
          // Strings longer than maxLength still go through GetStr, which may return them whole.
          // "abcdef" with maxLength 5 has width 6, which stays under the limit of 9, so nothing is
          // cut and no "..." is added.
          result = GetStr(stringToCheck,maxLength);
      }
      else
      {
          if (stringToCheck.Length > 0)//给定的字符串大于指定的长度，并且包含空格，则按显示宽度截断
          {
              int aver = stringToCheck.Length / 8;
              string[] temp = stringToCheck.Split(' ');
              // This is the same cut as the no-space branch; GetStr counts each space as width 2.
              result = GetStr(stringToCheck, maxLength);
          }
          else
          {
              result = stringToCheck;
          }
      }
      return result;
  }

  /// <summary>
  /// Builds the prefix of original whose running width first goes past 2*lenght-1, then appends
  /// "..."; the character that crosses the limit is kept. Width is 2 for non-ASCII characters, for
  /// '&lt;' through 'Z' (uppercase letters included) and for ASCII codes up to '&amp;' (space
  /// included). Other ASCII, such as lowercase letters and digits, counts 1. original must not be
  /// null.
  /// </summary>
  public static string GetStr(string original, int lenght)
  {
      string query = "";
      int actlenght = 0;
      int double_lenght = 2 * lenght - 1;
      for (int i = 0; i < original.Length; i++)
      {
          if (original[i] < 128)
          {
              if (original[i] <= 'Z' && (original[i] >= '<' || original[i] <= '&'))
              {
                  query = query + original[i];
                  actlenght = actlenght + 2;
              }
              else
              {
                  query = query + original[i];
                  actlenght = actlenght + 1;
              }

          }
          else
          {
              query = query + original[i];
              actlenght = actlenght + 2;
          }
          // With lenght 2 the limit is 3. "你好世界" reaches width 2, then 4, giving "你好..."; "abcdef"
          // reaches 4 at 'd' and gives "abcd...". Text that never passes the limit comes back
          // without "...".
          if (actlenght > double_lenght)
          {
              query = query + "...";
              break;
          }
      }

      return query;
  }

  /// <summary>
  /// Shortens rich text to len display units without breaking embedded media. Each matched tag is
  /// swapped for a "¤" placeholder, the rest is cut by CheckStringLength, and the tags are put back
  /// in match order at the placeholders that survive. Tags whose placeholder falls past the cut are
  /// dropped.
  /// </summary>
  public static string GetDiaryString(string comment, int len)
  {
      int i = 0;
      string strDiary = "";
      // Holds up to 100 matched tags, indexed by match number in the loop below.
      string[] strImg = new string[100];
      // Removes any existing "¤" so that every placeholder after the loop stands for a tag; a
      // stray one would shift the tags on reinsertion.
      comment = comment.Replace("¤", "");
      string strNew = comment;
      // The object alternative is greedy and, without Singleline, stays within one line, so it
      // spans from the first "<object " to the last "</object>" on that line.
      Regex r = new Regex(@"(<img .*?>)|(<object .*<\/object>)|(<image .*?/>)", RegexOptions.IgnoreCase);

      MatchCollection ms = r.Matches(comment);
      foreach (Match m in ms)
      {
          strImg[i] = m.Value;
          // Replace swaps every copy of the tag, so repeated identical tags all get their
          // placeholders on the first match. Later matches store the same value, so the order
          // still lines up.
          strNew = strNew.Replace(m.Value, "¤");
          i = i + 1;
      }
      string strTemp = CheckStringLength(strNew.Trim(), len);
      string[] strArr = strTemp.Split('¤');
      // Fewer than two parts means no placeholder survived the cut, so the cut text is used as it
      // is.
      if (strArr.Length >= 2)
      {
          for (int j = 0; j < strArr.Length - 1; j++)
          {
              strDiary = strDiary + strArr[j] + strImg[j];
          }
          strDiary = strDiary + strArr[strArr.Length - 1];
      }
      else
      {
          strDiary = strTemp;
      }
      return strDiary;
  }

  /// <summary>
  /// 关键字检测替换
  /// </summary>
  /// <param name="strKey">关键字</param>
  /// <param name="strContent">文章内容</param>
  /// <returns>带有关键词效果的文章内容</returns>
  public static string CheckKey(string strKey, string strContent)
  {
      string strRet = strContent;
      char strSplitType = ' ';

      string[] strKeys = strKey.Trim().Split(strSplitType);
      for (int i = 0; i < strKeys.Length; i++)
      {
          // Empty entries come from repeated spaces; String.Replace throws on an empty search
          // string.
          if (strKeys[i].Length == 0) continue;
          // Each keyword is replaced in the already marked-up result, so a later keyword found
          // inside earlier inserted markup, such as "red", is wrapped too. Matching is
          // case-sensitive.
          strRet = strRet.Replace(strKeys[i], "<font color=\"red\">" + strKeys[i] + "</font>");
      }
      return strRet;
  }
  /// <summary>
  ///   屏蔽
  /// </summary>
  /// <param name="UserName"></param>
  /// <returns></returns>
  public static bool CheckNickName(string UserName)
  {
      // A name containing any entry of s as a contiguous substring is rejected.
      string[] s = new string[]
        { 
        "mm","jj","bb","jb","sb","av","www.","com.","@","http://","baobei","admin","&","%","9158",
        "脱","拖","托","操","日","你妈","干你","几吧","煞笔","你好难看呀","就约我吧","我草","叼","卧槽","色情","情色",
        "a片","毛片","女优","妓女","鸭子","咪咪","鸡吧","激情","大奶","夫妻","少妇","粗大","授精","手淫","爽吗","飞机","大无霸"
        };
      string[] s1 = new string[]
        {"系统","客服","公告","中奖","官方","消息","运营","巡管","做爱","看片","看b","看互","看女","找女","浪女","骚女",
         "等女","熟女","视频女","露咪","露j","操你","操b","滚男","视频男"
        };

      foreach (string i in s)
          if (UserName.IndexOf(i) >= 0) return false;

      // For s1, a name is rejected when it contains every character of an entry, in any order and
      // not necessarily adjacent. Each character is looked up on its own, the scan stops at the
      // first one missing, and reaching the entry's last character means all were found. So the
      // two characters of "系统" separated by other text still return false.
      foreach (string i in s1)
      {
          foreach (char a in i)
          {
              if (UserName.IndexOf(a) >= 0)
              {
                  if (i.Length - 1 == i.IndexOf(a))
                  {
                      return false;
                  }
              }
              else
              {
                  break;
              }

          }
      }
      return true;
  }
}
