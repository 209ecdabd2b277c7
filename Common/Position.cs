/*
 * Sizes WPF controls and places them by a top-left margin, with one static helper per control
 * type: Image, TextBox, PasswordBox and Label. Each helper takes width, height, left and top in
 * device-independent units, and the three text helpers also set the font size.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    public class Position
    {
        public static void setImageBtn(double width, double height, double left, double top, Image img)
        {
            img.Width = width;
            img.Height = height;
            // A fresh Thickness keeps Right and Bottom at 0, so any right or bottom margin the
            // control had before is replaced, not kept.
            Thickness thk = new Thickness();
            thk.Left = left;
            thk.Top = top;
            img.Margin = thk;
        }

        public static void setTextBoxBtn(double size, double width, double height, double left, double top, TextBox tb)
        {
            tb.FontSize = size;
            tb.Width = width;
            tb.Height = height;
            Thickness thk = new Thickness();
            thk.Left = left;
            thk.Top = top;
            tb.Margin = thk;
        }
        public static void setPasswordBoxBtn(double size, double width, double height, double left, double top, PasswordBox pswBox)
        {
            pswBox.FontSize = size;
            pswBox.Width = width;
            pswBox.Height = height;
            Thickness thk = new Thickness();
            thk.Left = left;
            thk.Top = top;
            pswBox.Margin = thk;
        }

        public static void setLableBtn(double size, double width, double height, double left, double top, Label lb)
        {
            lb.FontSize = size;
            lb.Width = width;
            lb.Height = height;
            Thickness thk = new Thickness();
            thk.Left = left;
            thk.Top = top;
            lb.Margin = thk;
        }
    }

}
