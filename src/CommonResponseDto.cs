using System;

/// <summary>
/// レスポンス情報格納
/// 
/// 2013.04.28
/// </summary>
[Serializable]
public class CommonResponseDto
{
    public string resultCode;
}
