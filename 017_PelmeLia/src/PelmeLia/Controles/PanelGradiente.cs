/*
 * Draws a panel background as a two-color linear gradient. Setting color1, color2 or angulo
 * redraws the gradient into a bitmap of the panel's current size and assigns it as the stretched
 * background image. Resizing afterwards stretches that bitmap instead of drawing it again.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PelmeLia.Controles
{
    public class PanelGradiente : Panel
    {

        #region propiedades agregadas
        // propiedad gradiente
        private Color _color1, _color2;
        /// <summary>
        /// The angle is in degrees and goes to LinearGradientBrush; 90 runs from color1 at the top
        /// to color2 at the bottom.
        /// </summary>
        private float _angulo = 90;
        private Bitmap _fondo;

        public Color color1
        {
            get{return _color1;}
            set
            {
                _color1 = value;
                this.PaintGradient();
            }
        }

        public Color color2
        {
            get{return _color2;}
            set
            {
                _color2 = value;
                this.PaintGradient();
            }
        }

        public float angulo
        {
            get{return _angulo;}
            set
            {
                _angulo = value;
                this.PaintGradient();
            }
        }
        #endregion

        #region sobreescrituura paint
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;  
        }
        #endregion

        #region metodos privados 
        private void PaintGradient()
        {
            // Every property set builds a new brush and bitmap from the current Width and Height.
            // At zero width or height, constructing them throws.
            LinearGradientBrush brocha = new LinearGradientBrush(new Rectangle(new Point(0,0),new Size(this.Width,this.Height)),_color1, _color2,_angulo);
            Bitmap imagen_fondo = new Bitmap(this.Width,this.Height);
            Graphics grafi = Graphics.FromImage(imagen_fondo);

            grafi.FillRectangle(brocha, new Rectangle(0, 0, this.Width, this.Height));
            grafi.Dispose();
            brocha.Dispose();

            Bitmap fondo_anterior = _fondo;
            _fondo = imagen_fondo;
            this.BackgroundImage = imagen_fondo;
            if (fondo_anterior != null) fondo_anterior.Dispose();
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }
        #endregion
    }
}
