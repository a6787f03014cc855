/*
 * Tints icon bitmaps to the grid header text color of the active DevExpress look and feel:
 * UpdateColor gets that color, or ControlText when no skin is active, and SetColor repaints each
 * bitmap in place.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.Skins;

namespace ChangeManagement
{
    public class ColorHelper
    {
        public static void UpdateColor(ImageList list, UserLookAndFeel lf)
        {
            for (int i = 0; i < list.Images.Count; i++)
                list.Images[i] = SetColor(list.Images[i] as Bitmap, GetHeaderForeColor(lf));
        }
        public static Color GetHeaderForeColor(UserLookAndFeel lf)
        {
            Color res = SystemColors.ControlText;
            if (lf.ActiveStyle != ActiveLookAndFeelStyle.Skin) return res;
            return GridSkins.GetSkin(lf)[GridSkins.SkinHeader].Color.GetForeColor();
        }
        private static Bitmap SetColor(Bitmap bmp, Color color)
        {
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).Name != "0")
                        bmp.SetPixel(x, y, color);
            }
            return bmp;
        }
    }
}
