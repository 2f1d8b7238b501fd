using System.Windows.Forms;
namespace GalneVan.Tools.SysPanel
{
    /// <summary>
    /// Panel with optional double buffering, a border colour choice and a curled-edge flag; the
    /// last two are only stored here and read elsewhere.
    /// </summary>
    public class SysPanel : System.Windows.Forms.Panel
    {
        #region "Local Variables"

        private bool isDoubleBuffer = false;

        public bool f_blnCurvedge = false;

        #endregion "Local Variables"

        #region "Public Methods"

        //To get the double buffering property of the panel.
        //When a property is set, along with redrawing, control is also invalidated.
        public bool DoubleBuffer
        {
            // Reports the last value set through this property only; styles set by other means are
            // not reflected.
            get { return isDoubleBuffer; }
            set
            {
                isDoubleBuffer = value;
                //You must specify this flag when using the style AllPaintingInWmPaint.
                //Otherwise, painting problems can occur with controls that use double buffering.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, isDoubleBuffer);
            }
        }

        #endregion "Public Methods"

        #region "Constructor"

        public SysPanel()
        {
        }

        public enum MyEnum
        {
            Default,
            Black,
            Red,
            Blue,
            Green
        }
        private MyEnum s;

        /// <summary>
        /// Stored only; this class does not draw a border, so setting it has no effect unless the
        /// painting code uses it.
        /// </summary>
        public MyEnum PanelBorderColor
        {
            get { return s; }
            set { s = value; }
        }


        /// <summary>
        /// Browsable so the flag shows in the designer's property grid.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool IsCurledEdge
        {
            get { return f_blnCurvedge; }
            set { f_blnCurvedge = value; }
        }


        #endregion "Constructor"
    }
}
