/*
 * Keeps a picture size in centimetres and in pixels consistent through a dpi value. usePix chooses
 * which pair is the source. Setters for the other pair are ignored, and each accepted change calls
 * Recalc, which derives the other pair through MeasureCalc. Switching UsePix recomputes the
 * derived pair from the newly chosen source side.
 */
using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("5D7D5B48-3F35-488C-887F-F428581113D2", Scope.Session)]
    public class PicFileSizeAndRes
    {
        //+=============================================
        //| Fields
        //+=============================================

        private double widthCm;
        private double heightCm;
        private int widthPix;
        private int heightPix;
        private double dpi;
        private bool usePix;

        //+=============================================
        //| Properties
        //+=============================================

        public double WidthCm
        {
            get
            {
                return widthCm;
            }
            set
            {
                // While usePix is true the centimetre pair is derived, so a write here is silently
                // dropped and no Recalc runs.
                if (widthCm != value && !usePix)
                {
                    widthCm = value;
                    Recalc();
                }
            }
        }

        public double HeightCm
        {
            get
            {
                return heightCm;
            }
            set
            {
                if (heightCm != value && !usePix)
                {
                    heightCm = value;
                    Recalc();
                }
            }
        }

        public int WidthPix
        {
            get
            {
                return widthPix;
            }
            set
            {
                // Pixel writes are accepted only in pixel mode. In centimetre mode the pixel pair
                // is derived, and a write would be overwritten by the next Recalc.
                if (widthPix != value && usePix)
                {
                    widthPix = value;
                    Recalc();
                }
            }
        }

        public int HeightPix
        {
            get
            {
                return heightPix;
            }
            set
            {
                if (heightPix != value && usePix)
                {
                    heightPix = value;
                    Recalc();
                }
            }
        }

        public double DPI
        {
            get
            {
                return dpi;
            }
            set
            {
                // Allowed in both modes: the source pair stays and the derived pair is recomputed
                // with the new dpi.
                if (dpi != value)
                {
                    dpi = value;
                    Recalc();
                }
            }
        }

        public bool UsePix
        {
            get
            {
                return usePix;
            }
            set
            {
                // The equality check skips Recalc when the mode does not change. On a change, the
                // side just chosen becomes the source for Recalc.
                if (usePix != value)
                {
                    usePix = value;
                    Recalc();
                }
            }
        }

        /// <summary>
        /// Writes the backing fields directly rather than the properties, so the setters' mode
        /// guards and their Recalc calls are not triggered again.
        /// </summary>
        public void Recalc()
        {
            if (UsePix)
            {
                widthCm = MeasureCalc.Pix2Cm(widthPix, dpi);
                heightCm = MeasureCalc.Pix2Cm(heightPix, dpi);
            }
            else
            {
                widthPix = MeasureCalc.Cm2Pix(widthCm, dpi);
                heightPix = MeasureCalc.Cm2Pix(heightCm, dpi);
            }
        }


        //+=============================================
        //| Constructors
        //+=============================================

        protected PicFileSizeAndRes(CanonicalTargetAttribute cta) { }

        public PicFileSizeAndRes()
        {
            //| Default values.

            this.widthCm = 10.0;
            this.heightCm = 8.0;
            this.dpi = 96.0;
            this.usePix = false;

            // Without this call the pixel fields would stay 0 while the centimetre defaults of 10
            // × 8 are set.
            Recalc();
        }

        /// <summary>
        /// Copies all six fields without calling Recalc, so the derived pair keeps the source's
        /// values exactly.
        /// </summary>
        public PicFileSizeAndRes(PicFileSizeAndRes x)
        {
            this.widthCm = x.widthCm;
            this.heightCm = x.heightCm;
            this.dpi = x.dpi;
            this.usePix = x.usePix;
            this.widthPix = x.widthPix;
            this.heightPix = x.heightPix;
        }
    }
}
