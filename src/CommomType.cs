/// <summary>
/// 此脚本为动物的选中赋值
/// </summary>
public enum AnimalType//动物类型
{
    /// <summary>
    /// 兔兔类
    /// </summary>
    rabbit,
    /// <summary>
    /// 河马类
    /// </summary>
    hema, 
}


public delegate void Event_CallBack(object _data = null);


public enum PatternType
{
    pattern,
    reset
}
/// <summary>
/// 关卡的模式是什么 并且是地图对应的序号
/// </summary>
public enum SectionType
{
    SnowMap,
    Ocean,
    JungleMap,
    DesertMap,
    CityMap
}
/// <summary>
/// 当前关卡下是什么模式通关
/// </summary>
public enum CustomsPassType
{
    common,
    Boss
}
/// <summary>
/// 判断子关卡的类型
/// </summary>
public enum TheChildLevels
{
    One,
    Two
}
public enum SliderType
{
    HostSlider,//用于整点的slider
    LllustratedHandbookSiderOne,
    LllustratedHandbookSiderTwo
}
