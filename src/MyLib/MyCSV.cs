/// <summary>
/// MyCsv.cs
/// 
/// CSV読み出しス
/// @static
/// </summary>
/// result
/// 	X[row,col]

using UnityEngine;
using System.Text.RegularExpressions;
using System.Linq;

namespace MyLib
{
	public class MyCSV : MonoBehaviour
	{		
		/// <summary>
		/// The result is indexed as [row, column].
		/// </summary>
		public static string[,] CSVLoad(ref TextAsset csvtext)
		{
			string[,] csvDatas = SplitCsvGrid(csvtext.text);
				
			return csvDatas;
		}

		// CSVを解析して[行 列]で返す
		public static string[,] SplitCsvGrid(string csvText)
		{
			// A trailing "\r" is removed from each line, and a last line without a line break is
			// kept: the last element of lines is the empty rest after the final "\n".
			string[] lines = (csvText.EndsWith("\n") ? csvText : csvText + "\n").Replace("\r\n", "\n").Split("\n"[0]);
			
			// 行数、列数の取得
			int tColSize = 0;
			for (int i = 0; i < lines.Length; ++i)
			{
				string[] tColumns = SplitCsvLine(lines[i]);
				tColSize = Mathf.Max(tColSize,tColumns.Length);
			}
			int tRowSize = lines.Length;
			
			// 取得した行列数からレスポンスセル作成
			string[,] grid = new string[tRowSize-1, tColSize];

			// データ格納
			for (int i = 0; i < tRowSize-1; ++i)
			{
				string[] tColmuns = SplitCsvLine(lines[i]);
				for (int j = 0; j < tColmuns.Length; ++j)
				{
					grid[i,j] = tColmuns[j];
					// Inside a quoted field, "" becomes ".
					grid[i,j] = grid[i,j].Replace("\"\"", "\"");
				}
			}
			return grid;
		}
		
		// 一行ごとの解析ロジック
		public static string[] SplitCsvLine(string line)
		{
			// ExplicitCapture keeps only the named x group, so Groups[1] is the field text. Quoted
			// fields may contain commas and doubled quotes, and an empty field matches through the
			// lookahead.
			return (from System.Text.RegularExpressions.Match m
			            in System.Text.RegularExpressions.Regex.Matches(line,
			                                                             @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)", RegexOptions.ExplicitCapture)
			            select m.Groups[1].Value).ToArray();
		}
	}
}
