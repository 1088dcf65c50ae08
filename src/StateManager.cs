/// <summary>
/// ステート管理
/// </summary>
public class StateManager
{
}
