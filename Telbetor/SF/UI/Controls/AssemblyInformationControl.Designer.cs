namespace Telbetor.SF.UI.Controls
{
	using System.ComponentModel;
	using System.Windows.Forms;

	public class AssemblyInformationControl : System.Windows.Forms.UserControl
	{
		private IContainer components;
		private Label m_LabelFileName;
		private Label m_LabelCreated;
		private Label m_LabelModified;
		private Label m_LabelModifiedInformation;
		private Label m_LabelCreatedInformation;
		private Label m_LabelFileNameInformation;
		private Label m_LabelTitle;
		private Label m_LabelCompany;
		private Label m_LabelVersion;
		private Label m_LabelCopyright;
		private Label m_LabelProduct;
		private Label m_LabelDescriptionInformation;
		private Label m_LabelProductInformation;
		private Label m_LabelCopyrightInformation;
		private Label m_LabelVersionInformation;
		private Label m_LabelCompanyInformation;
		private Label m_LabelTitleInformation;
		private Label m_LabelDescription;
		private Panel m_PanelBasicInformation;
		private Panel m_PanelAdditionalInformation;

		public AssemblyInformationControl()
		{
			this.InitializeComponent();

			this.UpdateCultureSpecificResources();
		}

		public bool AdditionalInformationsAvailable
		{
			get
			{
				return this.Height != this.m_PanelBasicInformation.Height;
			}

			set
			{
				this.Height = value ? this.m_PanelAdditionalInformation.Height + this.m_PanelBasicInformation.Height : this.m_PanelBasicInformation.Height;
			}
		}

		public void UpdateCultureSpecificResources()
		{
			this.m_LabelFileName.Text = Telbetor.Properties.Resources.C_FileName;
			this.m_LabelModified.Text = Telbetor.Properties.Resources.C_FileModified;
			this.m_LabelCreated.Text = Telbetor.Properties.Resources.C_FileCreated;
			this.m_LabelTitle.Text = Telbetor.Properties.Resources.C_Title;
			this.m_LabelCompany.Text = Telbetor.Properties.Resources.C_Company;
			this.m_LabelCopyright.Text = Telbetor.Properties.Resources.C_Copyrigth;
			this.m_LabelVersion.Text = Telbetor.Properties.Resources.C_ProductVersion;
			this.m_LabelDescription.Text = Telbetor.Properties.Resources.C_Description;
			this.m_LabelProduct.Text = Telbetor.Properties.Resources.C_Product;
		}

		public void SetFileName(string parameter)
		{
			this.m_LabelFileNameInformation.Text = parameter;
		}

		public void SetFileCreated(string parameter)
		{
			this.m_LabelCreatedInformation.Text = parameter;
		}

		public void SetFileModified(string parameter)
		{
			this.m_LabelModifiedInformation.Text = parameter;
		}

		public void SetTitle(string parameter)
		{
			this.m_LabelTitleInformation.Text = parameter;
		}

		public void SetCompany(string parameter)
		{
			this.m_LabelCompanyInformation.Text = parameter;
		}

		public void SetCopyright(string parameter)
		{
			this.m_LabelCopyrightInformation.Text = parameter;
		}

		public void SetVersion(string parameter)
		{
			this.m_LabelVersionInformation.Text = parameter;
		}

		public void SetDescription(string parameter)
		{
			this.m_LabelDescriptionInformation.Text = parameter;
		}

		public void SetProduct(string parameter)
		{
			this.m_LabelProductInformation.Text = parameter;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_LabelFileName = new System.Windows.Forms.Label();
			this.m_LabelCreated = new System.Windows.Forms.Label();
			this.m_LabelModified = new System.Windows.Forms.Label();
			this.m_LabelModifiedInformation = new System.Windows.Forms.Label();
			this.m_LabelCreatedInformation = new System.Windows.Forms.Label();
			this.m_LabelFileNameInformation = new System.Windows.Forms.Label();
			this.m_LabelDescriptionInformation = new System.Windows.Forms.Label();
			this.m_LabelProductInformation = new System.Windows.Forms.Label();
			this.m_LabelCopyrightInformation = new System.Windows.Forms.Label();
			this.m_LabelVersionInformation = new System.Windows.Forms.Label();
			this.m_LabelCompanyInformation = new System.Windows.Forms.Label();
			this.m_LabelTitleInformation = new System.Windows.Forms.Label();
			this.m_LabelDescription = new System.Windows.Forms.Label();
			this.m_LabelProduct = new System.Windows.Forms.Label();
			this.m_LabelCopyright = new System.Windows.Forms.Label();
			this.m_LabelVersion = new System.Windows.Forms.Label();
			this.m_LabelCompany = new System.Windows.Forms.Label();
			this.m_LabelTitle = new System.Windows.Forms.Label();
			this.m_PanelBasicInformation = new System.Windows.Forms.Panel();
			this.m_PanelAdditionalInformation = new System.Windows.Forms.Panel();
			this.m_PanelBasicInformation.SuspendLayout();
			this.m_PanelAdditionalInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LabelFileName
			// 
			this.m_LabelFileName.AutoSize = true;
			this.m_LabelFileName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelFileName.Location = new System.Drawing.Point(6, 10);
			this.m_LabelFileName.Name = "m_LabelFileName";
			this.m_LabelFileName.Size = new System.Drawing.Size(0, 13);
			this.m_LabelFileName.TabIndex = 0;
			// 
			// m_LabelCreated
			// 
			this.m_LabelCreated.AutoSize = true;
			this.m_LabelCreated.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelCreated.Location = new System.Drawing.Point(6, 33);
			this.m_LabelCreated.Name = "m_LabelCreated";
			this.m_LabelCreated.Size = new System.Drawing.Size(0, 13);
			this.m_LabelCreated.TabIndex = 1;
			// 
			// m_LabelModified
			// 
			this.m_LabelModified.AutoSize = true;
			this.m_LabelModified.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelModified.Location = new System.Drawing.Point(6, 56);
			this.m_LabelModified.Name = "m_LabelModified";
			this.m_LabelModified.Size = new System.Drawing.Size(0, 13);
			this.m_LabelModified.TabIndex = 2;
			// 
			// m_LabelModifiedInformation
			// 
			this.m_LabelModifiedInformation.AutoSize = true;
			this.m_LabelModifiedInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.m_LabelModifiedInformation.Location = new System.Drawing.Point(148, 56);
			this.m_LabelModifiedInformation.Name = "m_LabelModifiedInformation";
			this.m_LabelModifiedInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelModifiedInformation.TabIndex = 5;
			// 
			// m_LabelCreatedInformation
			// 
			this.m_LabelCreatedInformation.AutoSize = true;
			this.m_LabelCreatedInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.m_LabelCreatedInformation.Location = new System.Drawing.Point(148, 33);
			this.m_LabelCreatedInformation.Name = "m_LabelCreatedInformation";
			this.m_LabelCreatedInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelCreatedInformation.TabIndex = 4;
			// 
			// m_LabelFileNameInformation
			// 
			this.m_LabelFileNameInformation.AutoSize = true;
			this.m_LabelFileNameInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.m_LabelFileNameInformation.Location = new System.Drawing.Point(148, 10);
			this.m_LabelFileNameInformation.Name = "m_LabelFileNameInformation";
			this.m_LabelFileNameInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelFileNameInformation.TabIndex = 3;
			// 
			// m_LabelDescriptionInformation
			// 
			this.m_LabelDescriptionInformation.AutoSize = true;
			this.m_LabelDescriptionInformation.Location = new System.Drawing.Point(148, 122);
			this.m_LabelDescriptionInformation.Name = "m_LabelDescriptionInformation";
			this.m_LabelDescriptionInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelDescriptionInformation.TabIndex = 11;
			// 
			// m_LabelProductInformation
			// 
			this.m_LabelProductInformation.AutoSize = true;
			this.m_LabelProductInformation.Location = new System.Drawing.Point(148, 98);
			this.m_LabelProductInformation.Name = "m_LabelProductInformation";
			this.m_LabelProductInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelProductInformation.TabIndex = 10;
			// 
			// m_LabelCopyrightInformation
			// 
			this.m_LabelCopyrightInformation.AutoSize = true;
			this.m_LabelCopyrightInformation.Location = new System.Drawing.Point(148, 76);
			this.m_LabelCopyrightInformation.Name = "m_LabelCopyrightInformation";
			this.m_LabelCopyrightInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelCopyrightInformation.TabIndex = 9;
			// 
			// m_LabelVersionInformation
			// 
			this.m_LabelVersionInformation.AutoSize = true;
			this.m_LabelVersionInformation.Location = new System.Drawing.Point(148, 53);
			this.m_LabelVersionInformation.Name = "m_LabelVersionInformation";
			this.m_LabelVersionInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelVersionInformation.TabIndex = 8;
			// 
			// m_LabelCompanyInformation
			// 
			this.m_LabelCompanyInformation.AutoSize = true;
			this.m_LabelCompanyInformation.Location = new System.Drawing.Point(148, 31);
			this.m_LabelCompanyInformation.Name = "m_LabelCompanyInformation";
			this.m_LabelCompanyInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelCompanyInformation.TabIndex = 7;
			// 
			// m_LabelTitleInformation
			// 
			this.m_LabelTitleInformation.AutoSize = true;
			this.m_LabelTitleInformation.Location = new System.Drawing.Point(148, 9);
			this.m_LabelTitleInformation.Name = "m_LabelTitleInformation";
			this.m_LabelTitleInformation.Size = new System.Drawing.Size(0, 13);
			this.m_LabelTitleInformation.TabIndex = 6;
			// 
			// m_LabelDescription
			// 
			this.m_LabelDescription.AutoSize = true;
			this.m_LabelDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelDescription.Location = new System.Drawing.Point(6, 122);
			this.m_LabelDescription.Name = "m_LabelDescription";
			this.m_LabelDescription.Size = new System.Drawing.Size(0, 13);
			this.m_LabelDescription.TabIndex = 5;
			// 
			// m_LabelProduct
			// 
			this.m_LabelProduct.AutoSize = true;
			this.m_LabelProduct.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelProduct.Location = new System.Drawing.Point(6, 98);
			this.m_LabelProduct.Name = "m_LabelProduct";
			this.m_LabelProduct.Size = new System.Drawing.Size(0, 13);
			this.m_LabelProduct.TabIndex = 4;
			// 
			// m_LabelCopyright
			// 
			this.m_LabelCopyright.AutoSize = true;
			this.m_LabelCopyright.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelCopyright.Location = new System.Drawing.Point(6, 76);
			this.m_LabelCopyright.Name = "m_LabelCopyright";
			this.m_LabelCopyright.Size = new System.Drawing.Size(0, 13);
			this.m_LabelCopyright.TabIndex = 3;
			// 
			// m_LabelVersion
			// 
			this.m_LabelVersion.AutoSize = true;
			this.m_LabelVersion.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelVersion.Location = new System.Drawing.Point(6, 53);
			this.m_LabelVersion.Name = "m_LabelVersion";
			this.m_LabelVersion.Size = new System.Drawing.Size(0, 13);
			this.m_LabelVersion.TabIndex = 2;
			// 
			// m_LabelCompany
			// 
			this.m_LabelCompany.AutoSize = true;
			this.m_LabelCompany.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelCompany.Location = new System.Drawing.Point(6, 31);
			this.m_LabelCompany.Name = "m_LabelCompany";
			this.m_LabelCompany.Size = new System.Drawing.Size(0, 13);
			this.m_LabelCompany.TabIndex = 1;
			// 
			// m_LabelTitle
			// 
			this.m_LabelTitle.AutoSize = true;
			this.m_LabelTitle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_LabelTitle.Location = new System.Drawing.Point(6, 9);
			this.m_LabelTitle.Name = "m_LabelTitle";
			this.m_LabelTitle.Size = new System.Drawing.Size(0, 13);
			this.m_LabelTitle.TabIndex = 0;
			// 
			// m_PanelBasicInformation
			// 
			this.m_PanelBasicInformation.BackColor = System.Drawing.SystemColors.Window;
			this.m_PanelBasicInformation.Controls.Add(this.m_LabelModifiedInformation);
			this.m_PanelBasicInformation.Controls.Add(this.m_LabelFileName);
			this.m_PanelBasicInformation.Controls.Add(this.m_LabelCreatedInformation);
			this.m_PanelBasicInformation.Controls.Add(this.m_LabelCreated);
			this.m_PanelBasicInformation.Controls.Add(this.m_LabelFileNameInformation);
			this.m_PanelBasicInformation.Controls.Add(this.m_LabelModified);
			this.m_PanelBasicInformation.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_PanelBasicInformation.Location = new System.Drawing.Point(0, 0);
			this.m_PanelBasicInformation.Name = "m_PanelBasicInformation";
			this.m_PanelBasicInformation.Size = new System.Drawing.Size(432, 80);
			this.m_PanelBasicInformation.TabIndex = 5;
			// 
			// m_PanelAdditionalInformation
			// 
			this.m_PanelAdditionalInformation.BackColor = System.Drawing.SystemColors.Window;
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelDescriptionInformation);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelTitle);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelProductInformation);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelCompany);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelCopyrightInformation);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelVersion);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelVersionInformation);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelCopyright);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelCompanyInformation);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelProduct);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelTitleInformation);
			this.m_PanelAdditionalInformation.Controls.Add(this.m_LabelDescription);
			this.m_PanelAdditionalInformation.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_PanelAdditionalInformation.Location = new System.Drawing.Point(0, 80);
			this.m_PanelAdditionalInformation.Name = "m_PanelAdditionalInformation";
			this.m_PanelAdditionalInformation.Size = new System.Drawing.Size(432, 147);
			this.m_PanelAdditionalInformation.TabIndex = 6;
			// 
			// AssemblyInformationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.m_PanelAdditionalInformation);
			this.Controls.Add(this.m_PanelBasicInformation);
			this.Name = "AssemblyInformationControl";
			this.Size = new System.Drawing.Size(432, 227);
			this.m_PanelBasicInformation.ResumeLayout(false);
			this.m_PanelBasicInformation.PerformLayout();
			this.m_PanelAdditionalInformation.ResumeLayout(false);
			this.m_PanelAdditionalInformation.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
