/*
 * Shows a dialog that lists named images so the user can pick one or more of them. Start fills the
 * list view from the image dictionary and preselects each entry whose name appears in the list
 * parsed from the incoming value. OnShown then scrolls those entries into view. The OK and Clear
 * buttons rewrite Value, while SelectedImages turns the current selection into
 * OpImageFromGlobalResource objects. End empties the lists and the selection, so each Start should
 * be followed by an End before the form is filled again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Design.UI
{
    public class OpImageRemoteResourceEditorUI : Form
    {
        //objects
        List<int> selectedIndices;
        object value;


        private IContainer components;
        private Button uxCancelButton;
        private Button uxOKButton;
        private ListView uxListView;
        private Button uxClearButton;
        //constructors

        public OpImageRemoteResourceEditorUI()
        {
            selectedIndices = new List<int>();
            InitializeComponent();
        }

        //public methods

        public void Start(object value, IDictionary<string, Image> images, bool multiselect)
        {
            this.uxListView.MultiSelect = multiselect;
            ImageList imageList = new ImageList();
            // Turns the current value into a list of names. An item is preselected when its name
            // is in that list: with images a, b and c and a list holding b, position 1 is
            // selected.
            IList<string> svalue = ResourceManager.GetList(value as string);
            int index = 0;
            this.uxListView.SmallImageList = imageList;
            this.uxListView.LargeImageList = imageList;

            foreach (KeyValuePair<string, Image> pair in images)
            {
                ListViewItem item = new ListViewItem();
                item.Text = pair.Key;
                item.Name = pair.Key;
                // Each image is added to the image list in the same order as its item, so the
                // running index links each item to its picture.
                item.ImageIndex = index;
                imageList.Images.Add(pair.Value);
                this.uxListView.Items.Add(item);
                if (svalue.Contains(item.Name))
                {
                    selectedIndices.Add(index);
                }
                index++;
            }


            // Selection is applied only after every item exists, because the stored indices are
            // positions in Items.
            foreach (int i in selectedIndices)
            {
                this.uxListView.SelectedIndices.Add(i);
            }

            this.Value = value;
        }

        public void End()
        {
            // Detaches the image lists and removes the items so the next Start begins with an
            // empty view.
            this.uxListView.LargeImageList = null;
            this.uxListView.SmallImageList = null;
            this.selectedIndices.Clear();
            this.uxListView.SelectedIndices.Clear();
            this.uxListView.Items.Clear();
        }

        //event handlers


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Scrolling waits until the form is shown, and each preselected item is scrolled to in
            // turn.
            foreach (int i in selectedIndices)
            {
                this.uxListView.EnsureVisible(i);
            }
        }

        //properties

        public object Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        private void uxOKButton_Click(object sender, EventArgs e)
        {
            if (this.uxListView.SelectedItems.Count > 0)
            {
                // Only the first selected name becomes Value, even when multiselect is on;
                // SelectedImages returns the whole selection.
                this.Value = this.uxListView.SelectedItems[0].Name;
            }
            else
            {
                Value = null;
            }
        }

        private void uxClearButton_Click(object sender, EventArgs e)
        {
            this.uxListView.SelectedItems.Clear();
            this.Value = null;
        }

        public IList<OpImageFromGlobalResource> SelectedImages
        {
            get
            {
                List<OpImageFromGlobalResource> images = new List<OpImageFromGlobalResource>();

                foreach (ListViewItem item in this.uxListView.SelectedItems)
                {
                    // Skips items with an empty name, so they produce no image object.
                    if (!String.IsNullOrEmpty(item.Name))
                    {
                        OpImageFromGlobalResource image = new OpImageFromGlobalResource();
                        image.Name = item.Name;
                        images.Add(image);
                    }
                }

                return images;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxListView = new System.Windows.Forms.ListView();
            this.uxClearButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Location = new System.Drawing.Point(93, 477);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(75, 23);
            this.uxCancelButton.TabIndex = 5;
            this.uxCancelButton.Text = "Cancel";
            this.uxCancelButton.UseVisualStyleBackColor = true;
            // 
            // uxOKButton
            // 
            this.uxOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOKButton.Location = new System.Drawing.Point(12, 477);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(75, 23);
            this.uxOKButton.TabIndex = 4;
            this.uxOKButton.Text = "OK";
            this.uxOKButton.UseVisualStyleBackColor = true;
            this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
            // 
            // uxListView
            // 
            this.uxListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxListView.Location = new System.Drawing.Point(12, 12);
            this.uxListView.MultiSelect = false;
            this.uxListView.Name = "uxListView";
            this.uxListView.Size = new System.Drawing.Size(601, 459);
            this.uxListView.TabIndex = 3;
            this.uxListView.UseCompatibleStateImageBehavior = false;
            this.uxListView.View = System.Windows.Forms.View.List;
            // 
            // uxClearButton
            // 
            this.uxClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxClearButton.Location = new System.Drawing.Point(538, 477);
            this.uxClearButton.Name = "uxClearButton";
            this.uxClearButton.Size = new System.Drawing.Size(75, 23);
            this.uxClearButton.TabIndex = 6;
            this.uxClearButton.Text = "Clear";
            this.uxClearButton.UseVisualStyleBackColor = true;
            this.uxClearButton.Click += new System.EventHandler(this.uxClearButton_Click);
            // 
            // OpImageRemoteResourceEditorUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(625, 512);
            this.Controls.Add(this.uxClearButton);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxListView);
            this.Name = "OpImageRemoteResourceEditorUI";
            this.Text = "Select Image(s) from Resources";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
