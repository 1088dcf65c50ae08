/*
 * Reads stage CSV text into a flat integer array, row by row and left to right, skipping a
 * trailing blank line.
 */
using UnityEngine;
using System;

public class StageDataParser
{
    /// <summary>
    /// 壁行数
    /// </summary>
    public static int WALL_NUM_ROW = 10;

    /// <summary>
    /// 壁列数
    /// </summary>
    public static int WALL_NUM_COLUMN = 12;

    /// <summary>
    /// With the default sizes, the array holds 10 * 12 * 2 - 12 = 228 slots; slots the CSV does not
    /// reach stay 0.
    /// </summary>
    public static int[] Parse(TextAsset asset)
    {
        // テキストの最終空行を除く行数
        int rows = 0;

        // CSVデータ
        int[] result = new int[WALL_NUM_ROW * WALL_NUM_COLUMN * 2 - WALL_NUM_COLUMN];

        // CSVを行に分割
        string[] lines = asset.text.Split('\n');

        // 最終行が"\n"だけの場合は、空行なので
        if (lines[lines.Length - 1].Trim() == string.Empty)
            rows = lines.Length - 1;
        else
            rows = lines.Length;

        // 行単位の処理
        int row, column;
        int count = 0;
        for (row = 0; row < rows; row++)
        {
            string[] numString = lines[row].Split(',');

            // 列単位の処理
            for (column = 0; column < numString.Length; column++)
            {
                // The count carries across lines, so a short line shifts later values forward
                // instead of padding its row.
                result[count] = int.Parse(numString[column]);
                count++;
            }
        }

        return result;
    }
}
