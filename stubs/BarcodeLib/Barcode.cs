/*
 * Stand-in for the BarcodeLib library (not served by NuGet here): only the members that
 * Common.Utils.CreateBarCode uses. The bars are encoded and drawn by ZXing.Net.
 */
using System;
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace BarcodeLib
{
    public enum TYPE { CODE128, CODE39, CODE93, EAN13, EAN8, UPCA, ITF14, Codabar }

    public enum AlignmentPositions { CENTER, LEFT, RIGHT }

    public enum LabelPositions { TOPLEFT, TOPCENTER, TOPRIGHT, BOTTOMLEFT, BOTTOMCENTER, BOTTOMRIGHT }

    public class Barcode
    {
        // ZXing's symbology for each TYPE, in the order of the enum.
        private static readonly BarcodeFormat[] Formats =
        {
            BarcodeFormat.CODE_128, BarcodeFormat.CODE_39, BarcodeFormat.CODE_93, BarcodeFormat.EAN_13,
            BarcodeFormat.EAN_8, BarcodeFormat.UPC_A, BarcodeFormat.ITF, BarcodeFormat.CODABAR
        };

        public Image BarcodeImage { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public string RawData { get; set; }
        public string StandardizedRawData { get; set; }
        public bool IncludeLabel { get; set; }
        public AlignmentPositions Alignment { get; set; }
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;
        public string Encoded_Value { get; set; }
        public string Encoding_Name { get; set; }
        public Font LabelFont { get; set; }
        public LabelPositions LabelPosition { get; set; }
        public string Text { get; set; }
        public RotateFlipType RotateFlipType { get; set; }
        public int? BarWidth { get; set; }

        /// <summary>Encodes data as the given symbology and draws it into BarcodeImage.</summary>
        public Image Encode(TYPE type, string data)
        {
            // Unlike BarcodeLib's Encode, this stub leaves Encoded_Value and StandardizedRawData
            // unset, ignores Alignment, LabelPosition, BarWidth and Text, and leaves the label's
            // placement to ZXing.
            RawData = data;
            Encoding_Name = type.ToString();
            var renderer = new BitmapRenderer { Foreground = ForeColor, Background = BackColor };
            if (LabelFont != null)
                renderer.TextFont = LabelFont;
            var writer = new BarcodeWriter
            {
                Format = Formats[(int)type],
                Options = new EncodingOptions { Width = Width, Height = Height, PureBarcode = !IncludeLabel, Margin = 0 },
                Renderer = renderer
            };
            Bitmap bitmap = writer.Write(data);
            bitmap.RotateFlip(RotateFlipType);
            BarcodeImage = bitmap;
            return bitmap;
        }
    }
}
