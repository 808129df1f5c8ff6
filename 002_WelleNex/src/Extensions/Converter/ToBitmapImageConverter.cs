/*
 * Turns a System.Drawing Icon or Bitmap into a WPF BitmapImage by saving it as PNG into a memory
 * stream and decoding that stream. Convert picks the path by runtime type. Every other case,
 * including null, an unsupported type or any failure while encoding or decoding, yields an empty
 * BitmapImage instead of throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace WelleNex.Extensions.Converter
{
    public static class ToBitmapImageConverter
    {
        public static BitmapImage Convert(object value = null)
        {
            if (value != null)
            {
                if (value is Icon)
                {
                    var icon = value as Icon;
                    // The bitmap made from the icon belongs to this method and is disposed once
                    // the image has been decoded.
                    using (var bitmap = icon.ToBitmap())
                    {
                        return ToBitmapImage(bitmap);
                    }
                }
                else if (value is Bitmap)
                {
                    // A Bitmap that is passed in is not disposed here; it stays with the caller.
                    var bitmap = value as Bitmap;
                    return ToBitmapImage(bitmap);
                }
                else
                {
                    return new BitmapImage();
                }
            }
            else
            {
                return new BitmapImage();
            }
        }

        private static BitmapImage ToBitmapImage(Bitmap bitmap)
        {
            if (bitmap != null)
            {
                try 
                {
                    var result = new BitmapImage();
                    using (var memory = new MemoryStream())
                    {
                        bitmap.Save(memory, ImageFormat.Png);
                        result.BeginInit();
                        result.StreamSource = memory;
                        // OnLoad makes EndInit read the whole stream, so the image still works
                        // after the using block disposes the stream.
                        result.CacheOption = BitmapCacheOption.OnLoad;
                        result.EndInit();
                    }
                    return result;
                }
                catch
                {
                    return new BitmapImage();
                }
            }
            else
            {
                return new BitmapImage();
            }
        }
    }
}
