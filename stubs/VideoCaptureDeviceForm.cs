// Stand-in for the capture library's Accord.Video.DirectShow.VideoCaptureDeviceForm (not served by any registry
// here): the dialog that chooses the video device and its resolution from the stand-in camera's devices and
// capabilities. VideoDeviceMoniker and CaptureSize preset the choice before ShowDialog and give it back after OK.
// Code can drive it like a person: the combo boxes are named, and OK / Cancel are the Accept / Cancel buttons.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Accord.Video.DirectShow
{
    public class VideoCaptureDeviceForm : Form
    {
        private readonly ComboBox devicesCombo = new ComboBox();
        private readonly ComboBox resolutionsCombo = new ComboBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();
        private FilterInfoCollection devices;
        private VideoCapabilities[] capabilities = new VideoCapabilities[0];

        public VideoCaptureDeviceForm()
        {
            Text = "Video capture device";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 130);

            Controls.Add(new Label { Text = "Video device:", Location = new Point(10, 14), AutoSize = true });
            devicesCombo.Name = "devicesCombo";
            devicesCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            devicesCombo.SetBounds(110, 10, 220, 21);
            devicesCombo.SelectedIndexChanged += DevicesCombo_SelectedIndexChanged;
            Controls.Add(devicesCombo);

            Controls.Add(new Label { Text = "Resolution:", Location = new Point(10, 49), AutoSize = true });
            resolutionsCombo.Name = "resolutionsCombo";
            resolutionsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            resolutionsCombo.SetBounds(110, 45, 220, 21);
            Controls.Add(resolutionsCombo);

            okButton.Name = "okButton";
            okButton.Text = "OK";
            okButton.SetBounds(170, 92, 75, 25);
            okButton.Click += OkButton_Click;
            Controls.Add(okButton);

            cancelButton.Name = "cancelButton";
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(255, 92, 75, 25);
            Controls.Add(cancelButton);

            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string VideoDeviceMoniker { get; set; }

        public Size CaptureSize { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            devices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            devicesCombo.Items.Clear();
            int selected = 0;
            for (int d = 0; d < devices.Count; d++)
            {
                devicesCombo.Items.Add(devices[d].Name);
                if (devices[d].MonikerString == VideoDeviceMoniker)
                    selected = d;
            }
            okButton.Enabled = devices.Count > 0;
            if (devices.Count > 0)
                devicesCombo.SelectedIndex = selected;
        }

        private void DevicesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            capabilities = new VideoCaptureDevice(devices[devicesCombo.SelectedIndex].MonikerString).VideoCapabilities;
            resolutionsCombo.Items.Clear();
            int selected = capabilities.Length - 1;
            for (int c = 0; c < capabilities.Length; c++)
            {
                Size size = capabilities[c].FrameSize;
                resolutionsCombo.Items.Add(size.Width + " x " + size.Height);
                if (size == CaptureSize)
                    selected = c;
            }
            if (capabilities.Length > 0)
                resolutionsCombo.SelectedIndex = selected;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            VideoDeviceMoniker = devices[devicesCombo.SelectedIndex].MonikerString;
            if (resolutionsCombo.SelectedIndex >= 0)
                CaptureSize = capabilities[resolutionsCombo.SelectedIndex].FrameSize;
            DialogResult = DialogResult.OK;
        }
    }
}
