/// <summary>
/// 传输Report的操作类
/// </summary>
public enum ReportMode
{
    /// <summary>
    /// HIDInfo
    /// </summary>
    HIDInfo,
    /// <summary>
    /// Name
    /// </summary>
    Name,
    /// <summary>
    /// AxisOn
    /// </summary>
    AxisOn,
    /// <summary>
    /// AxisPC
    /// </summary>
    AxisPC,
    /// <summary>
    /// AxisCC
    /// </summary>
    AxisCC,
    /// <summary>
    /// AxisCY
    /// </summary>
    AxisCY,
    /// <summary>
    /// AxisMapping
    /// </summary>
    AxisMapping,
    /// <summary>
    /// AxisReverse
    /// </summary>
    AxisReverse,

    /// <summary>
    /// Codes are set in Report.getReport, not by position here; a new member needs its own case
    /// there, or it only shows a message and sends a zero command byte.
    /// </summary>
    AxisAutoVlaue,
    /// 轴最小值校准
    AxisMin,
    /// 轴中间值校准
    AxisMid,
    /// 轴最大值校准
    AxisMax,
    /// 轴最小值死区校准
    AxisMinDZone,
    /// 轴中间值死区校准
    AxisMidDZone,
    /// 轴最大值死区校准
    AxisMaxDZone,
    /// 轴类型
    AxisIdentification,
    /// 设置按键开关
    ButtonOn,
    /// 设置按键工作模式
    ButtonMode,
    /// 设置按键索引
    ButtonIndex,
    /// 设置按键防抖
    Debounce,

    /// 设置按键触发配置
    PulseCount,
    /// 设置灯光颜色
    BackLight,
    /// 键盘按键开关
    KeyBoardOn,
    /// 键盘按键类型
    SetKeyBoard,
    /// 灯光模式
    BackLightMode,
    /// 灯光亮度
    BlackLightBrightness,
    LightLink,
    ColorOrder,
    LicenseKey,
    GetInfo,
    ReportTest,
    Save,
    SetOK,
    GetLicense,
    GetAxis,
    GetButton,
    GetButtonDebounce,
    GetPulse,
    Licenses,
    GetMapping,
    GetKeyBoardSwitch,
    GetBLM,
    GetName,
    GetColorSort,
    Set,
}
