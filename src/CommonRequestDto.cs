using System;

/// <summary>
/// リクエスト情報格納
/// 
/// 2013.04.28
/// </summary>
[Serializable]
public class CommonRequestDto
{
    public string requestorId;
}
