/// <summary>
/// 按键功能类
/// </summary>
public enum ButtonType
{
    关闭,
    手柄,
    键盘
}

/// <summary>
/// 键盘按键模式
/// </summary>
public enum ButtonMode
{
    /// <summary>
    /// getReport sends (byte)mode, so position is the value sent: 点击 is 0 and 轴映射按钮 is 11;
    /// inserting or reordering members changes it.
    /// </summary>
    点击,
    开关,
    连击,
    低速连击,
    中速连击,
    高速连击,
    开脉冲,
    关脉冲,
    全脉冲,
    编码器,
    轴映射开关,
    轴映射按钮

}

/// <summary>
/// 背光联动类型
/// </summary>
public enum LightLinkType
{
    关,
    开联动,
    关联动,
    常亮
}

/// <summary>
/// 常用布尔类
/// </summary>
public enum BOOL
{
    /// <summary>
    /// 关 is 0 and 开 is 1.
    /// </summary>
    关,
    开,
}

/// <summary>
/// 灯光颜色输出
/// </summary>
public enum RgbOrder
{
    RGB,
    RBG,
    GRB,
    GBR,
    BRG,
    BGR,
}
