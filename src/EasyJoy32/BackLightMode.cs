/*
 * Declares two backlight mode choices with underlying values 0 and 1.
 */
namespace EasyJoy32
{
  public  enum BackLightMode
    {
        轴输入,
        软件设置


    }
}
