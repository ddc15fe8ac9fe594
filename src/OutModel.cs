/// <summary>
/// 轴自动校准枚举
/// </summary>
public enum AxisAutoType
{
    /// <summary>
    /// Values follow declaration order, starting at 0.
    /// </summary>
    关,
    手动校准,
    自动校准
}


/// <summary>
/// 轴类型
/// </summary>
public enum AxisIdentification
{
    /// <summary>
    /// X is 0 and Wheel is 8, in declaration order.
    /// </summary>
    X,
    Y,
    Z,
    Rx,
    Ry,
    Rz,
    Slider,
    Dial,
    Wheel
}
