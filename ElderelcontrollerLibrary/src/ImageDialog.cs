/*
 * Lets the user pick an image and a display mode, then writes both into an ImageComponent that the
 * caller reads once DialogResult is OK. The image can come from the resource panel, the file
 * browser or a typed path. The constructors fill the controls from an existing component. Every
 * radio button change goes through SetDisplayMode, which stores the mode on the component and
 * enables only the boxes that mode uses. On submit, the custom size or custom scale boxes become a
 * pixel DisplayZoom, and each path change reloads the image to decide whether original size is
 * allowed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.Core.Command;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary
{
    public partial class ImageDialog : Form
    {
        private ImageComponent _component = null;
        /// <summary>
        /// Created lazily, so the parameterless and width/height constructors still give
        /// SetDisplayMode and btnSubmit_Click a component to write to.
        /// </summary>
        public ImageComponent Component
        {
            get
            {
                if (_component == null) _component = new ImageComponent();
                return _component;
            }
        }
        /// <summary>
        /// Read by txtImageSrc_TextChanged. With the parameterless constructor it stays 0x0, so any
        /// image with a positive size disables the original-size option.
        /// </summary>
        System.Drawing.Size _resolution;


        public ImageDialog()
        {
            InitializeComponent();
            this.openFileDialog1.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
            resourcePanel1.Type = "Image";
        }
        public ImageDialog(Int32 width, Int32 height)
            : this()
        {
            _resolution = new Size(width, height);
        }
        public ImageDialog(ImageComponent imageComponent, System.Drawing.Size resolution)
            : this()
        {
            imageComponent.FilePath = imageComponent.FilePath.Replace("file:///", string.Empty).Replace("/", "\\");
            _component = imageComponent;
            _resolution = resolution;
            this.resourcePanel1.OldResourceSrcs = this._component.FilePath;
            // Setting this text raises txtImageSrc_TextChanged, which compares against
            // _resolution, so _resolution must be assigned above first.
            this.txtImageSrc.Text = this._component.FilePath;
            if (this._component.DisplayZoom != Size.Empty)
            {
                txtWidth.Text = this._component.DisplayZoom.Width.ToString();
                txtHeight.Text = this._component.DisplayZoom.Height.ToString();

                Image image;
                // Rebuilds percentages from the stored pixel zoom: a 400x300 zoom on an 800x600
                // image gives 50 and 50. If the file is missing, the scale boxes keep their
                // designer value of 100.
                if (System.IO.File.Exists(this._component.FilePath))
                {
                    image = Image.FromFile(this._component.FilePath);
                    txtScaleWidth.Text = System.Math.Round((this._component.DisplayZoom.Width * 100.0 / (image.Size.Width )), 0).ToString();
                    txtScaleHeight.Text = System.Math.Round((this._component.DisplayZoom.Height * 100.0 / (image.Size.Height )  ), 0).ToString();
                    image.Dispose();
                }
            }
            // Checking a button raises its CheckedChanged, so SetDisplayMode copies the mode back
            // onto the component. Any mode not listed leaves the designer default, custom size,
            // checked.
            switch (this._component.DisplayMode)
            {
                case DisplayMode.FullScreen: this.rbFullScreen.Checked = true;
                    break;
                case DisplayMode.OriginalSize: this.rbOriginal.Checked = true;
                    break;
                case DisplayMode.CustomSize: this.rbCustomize.Checked = true;
                    break;
                case DisplayMode.Customscale: this.rbCustomScale.Checked = true;
                    break;
            }

        }


        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // When CheckString returns true for the bare file name, message 1030 is shown and the
            // dialog stays open.
            if (!Core.Command.Tools.Instance().CheckString(System.IO.Path.GetFileNameWithoutExtension(txtImageSrc.Text.Trim())))
            {
                Component.FilePath = txtImageSrc.Text.Trim();
                // The mode was already stored by SetDisplayMode. Full screen and original size
                // leave any earlier DisplayZoom on the component untouched.
                if (this.Component.DisplayMode == DisplayMode.CustomSize)
                {
                    string width = txtWidth.Text.Trim();
                    string height = txtHeight.Text.Trim();


                    if (Core.Command.Tools.Instance().CheckNumber(width) && Core.Command.Tools.Instance().CheckNumber(height))
                    {
                        Component.DisplayZoom = new Size(int.Parse(width), int.Parse(height));
                    }
                    else
                    {
                        // Non-numeric input falls back to 800x600, the same values the designer
                        // puts in the boxes.
                        Component.DisplayZoom = new Size(800, 600);
                    }
                }
                else if (this.Component.DisplayMode == DisplayMode.Customscale)
                {
                    string width = txtScaleWidth.Text.Trim();
                    string height = txtScaleHeight.Text.Trim();
                    // Percentages scale the image's pixel size and the result is truncated: 50 and
                    // 33 on an 800x600 image give 400x198. If the file does not exist, DisplayZoom
                    // is left as it was, yet the dialog still closes with OK.
                    if (System.IO.File.Exists(Component.FilePath))
                    {
                        System.Drawing.Image img = System.Drawing.Image.FromFile(Component.FilePath);
                        if (Core.Command.Tools.Instance().CheckNumber(width) && Core.Command.Tools.Instance().CheckNumber(height))
                        {
                            Component.DisplayZoom = new Size((int)(img.Width * double.Parse(width) / 100), (int)(img.Height * double.Parse(height) / 100));
                        }
                        else
                        {
                            // Invalid percentages fall back to the image's own size, the same as
                            // 100%.
                            Component.DisplayZoom = new Size(img.Width, img.Height);
                        }
                        img.Dispose();
                    }
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("1030: " + Resource.tipsFileNameContainSC);
                return;
            }
        }
        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // An empty FilePath leaves the current text, and so the chosen image, unchanged.
            if (e.FilePath.Length > 0)
                this.txtImageSrc.Text = e.FilePath;
        }

        private void resourcePanel1_ResourceDoubleClick(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // Sends a double-click through the same checks as the confirm button. btnSubmit_Click
            // never reads its sender or arguments, so passing nulls is harmless.
            btnSubmit_Click(null, null);
        }

        private void btnImageSrc_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Assigning the text raises txtImageSrc_TextChanged, which re-checks the new image
                // against _resolution.
                this.txtImageSrc.Text = this.openFileDialog1.FileName;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Keeps the component's mode and the box enablement in step. It reads only the current
        /// Checked states, so running twice per switch (once for the button unchecked, once for the
        /// one checked) gives the same result. The final branch is custom scale, reached when no
        /// other button is checked.
        /// </summary>
        private void SetDisplayMode()
        {
            if (this.rbFullScreen.Checked)
            {
                this.Component.DisplayMode = DisplayMode.FullScreen;
                this.txtWidth.Enabled = false;
                this.txtHeight.Enabled = false;
                this.txtScaleWidth.Enabled = false;
                this.txtScaleHeight.Enabled = false;
            }
            else if (this.rbOriginal.Checked)
            {
                this.Component.DisplayMode = DisplayMode.OriginalSize;
                this.txtWidth.Enabled = false;
                this.txtHeight.Enabled = false;
                this.txtScaleWidth.Enabled = false;
                this.txtScaleHeight.Enabled = false;
            }
            else if (this.rbCustomize.Checked)
            {
                this.Component.DisplayMode = DisplayMode.CustomSize;
                this.txtWidth.Enabled = true;
                this.txtHeight.Enabled = true;
                this.txtScaleWidth.Enabled = false;
                this.txtScaleHeight.Enabled = false;
            }
            else
            {
                this.Component.DisplayMode = DisplayMode.Customscale;
                this.txtWidth.Enabled = false;
                this.txtHeight.Enabled = false;
                this.txtScaleWidth.Enabled = true;
                this.txtScaleHeight.Enabled = true;
            }
        }

        private void rbFullScreen_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        private void rbOriginal_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        private void rbCustomize_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }

        private void rbCustomScale_CheckedChanged(object sender, EventArgs e)
        {
            SetDisplayMode();
        }
        private void ImageDialog_Load(object sender, EventArgs e)
        {
            // The designer checks rbCustomize before attaching its handler, so no CheckedChanged
            // fires at start-up. Without this call, the mode would not be written to the component
            // and the boxes would keep their designer enablement.
            SetDisplayMode();
        }
        private void txtImageSrc_TextChanged(object sender, EventArgs e)
        {
            if (txtImageSrc.Text.Trim() != string.Empty)
            {
                Image img = null;
                try
                {
                    // Load failures, such as a missing file, a non-image or a half-typed path, are
                    // swallowed and leave rbOriginal as it was. The finally block releases the
                    // image. For example, a 1024x768 image against an 800x600 resolution disables
                    // original size.
                    img = Image.FromFile(txtImageSrc.Text.Trim());
                    if (img.Width > this._resolution.Width || img.Height > this._resolution.Height)
                    {
                        this.rbOriginal.Enabled = false;
                    }
                    else
                    {
                        this.rbOriginal.Enabled = true;
                    }
                }
                catch
                {
                }
                finally
                {
                    if (img != null) img.Dispose();
                }

            }
        }
    }
}
