using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro;
using MahApps.Metro.Controls;

namespace DentalFinderFree
{
    public partial class About : MetroWindow
    {
        private string versionInfoText = "Dental Finder Free, Version 2.2.1";
        private string copyRightText = "Copyright (C) 2019 Example Systems Corporation All rights reserved.";
        private string techniaclAdviserText = "技術提供：サンプル大学　大学院情報科学研究科　サンプル研究室";
        private string compNameText = "サンプルシステムズ株式会社";
        private string contactOrganazationText = "公益社団法人　サンプル協会\n情報管理課　山田　花子（ヤマダ　ハナコ）";
        private string contactPostNumberText = "〒100-0000";
        private string contactAddressText = "東京都サンプル区1丁目1番1号";
        private string contactPhoneText = "TEL  :03-0000-0000(直通)";
        private string contactFAXText = "FAX  :03-0000-0001";
        private string contactEmailText = "MAIL :contact@mail.example";
        
        public About()
        {
            // Must run before the assignments below, because it creates the named text elements
            // they write to; assigning earlier would hit null references.
            InitializeComponent();
            this.versionInfo.Text = this.versionInfoText;
            this.copyRight.Text = this.copyRightText;
            this.technicalAdviser.Text = this.techniaclAdviserText;
            this.compName.Text = this.compNameText;
            this.contactOrganazation.Text = this.contactOrganazationText;
            this.contactPostNumber.Text = this.contactPostNumberText;
            this.contactAdrress.Text = this.contactAddressText;
            this.contactPhone.Text = this.contactPhoneText;
            this.contactFAX.Text = this.contactFAXText;
            this.contactEmail.Text = this.contactEmailText;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Close button handler; closing the window returns control to whoever opened it.
        /// </summary>
        private void CloseBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
