/// <summary>
/// 属性表的基类: every table row is owned through its item.
/// </summary>
public class BaseProperty
{
    //物品id
    public int itemId;
}
