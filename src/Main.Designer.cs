using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.AVConverter;
using DVDVideoSoft.PresetEditor;

namespace FreeVideoToApp
{
	public sealed partial class Main: DVDVideoSoft.AppFx.DvsMain
	{
		/// <summary>
		/// Builds every control before setting any property; layout stays suspended until the end
		/// so resource-applied sizes and positions settle in one pass.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			outputFolderDialog = new FolderBrowserDialog();
			addFilesDialog = new OpenFileDialog();
			fileListMenu = new ContextMenuStrip(components);
			addFilesMenuItem = new ToolStripMenuItem();
			addFilesSeparator = new ToolStripSeparator();
			loadListMenuItem = new ToolStripMenuItem();
			removeSelectedMenuItem = new ToolStripMenuItem();
			clearAllMenuItem = new ToolStripMenuItem();
			tagsSeparator = new ToolStripSeparator();
			tagsMenuItem = new ToolStripMenuItem();
			selectAllSeparator = new ToolStripSeparator();
			selectAllMenuItem = new ToolStripMenuItem();
			saveListMenuItem = new ToolStripMenuItem();
			playSeparator = new ToolStripSeparator();
			playMenuItem = new ToolStripMenuItem();
			audioTrackSeparator = new ToolStripSeparator();
			audioTrackMenuItem = new ToolStripMenuItem();
			otherProgramMenuItem = new ToolStripMenuItem();
			preferencesMenuItem = new ToolStripMenuItem();
			saveListDialog = new SaveFileDialog();
			loadListDialog = new OpenFileDialog();
			animationTimer = new System.Windows.Forms.Timer(components);
			buttonToolTip = new ToolTip(components);
			presetsButton = new Button();
			moveUpButton = new Button();
			moveDownButton = new Button();
			nameFormatButton = new Button();
			optionsButton = new Button();
			refreshTimer = new System.Windows.Forms.Timer(components);
			presetLabel = new Label();
			presetCombo = new DVDVideoSoft.Controls.DoubleCombo();
			categoryCombo = new ComboBox();
			categoryLabel = new Label();
			sourceFilesLabel = new Label();
			browseOutputButton = new Button();
			fileListView = new DVDVideoSoft.Controls.SkinListView();
			nameColumn = new ColumnHeader();
			durationColumn = new ColumnHeader();
			removeButton = new Button();
			addFilesButton = new Button();
			convertButton = new Button();
			outputFolderBox = new TextBox();
			tagsButton = new Button();
			helpButton = new Button();
			outputFolderLabel = new Label();
			fileListMenu.SuspendLayout();
			this.SuspendLayout();

			SetMultiselect(addFilesDialog, true);

			fileListMenu.Items.AddRange(new ToolStripItem[] {
				addFilesMenuItem,
				addFilesSeparator,
				loadListMenuItem,
				removeSelectedMenuItem,
				clearAllMenuItem,
				tagsSeparator,
				tagsMenuItem,
				selectAllSeparator,
				selectAllMenuItem,
				saveListMenuItem,
				playSeparator,
				playMenuItem,
				audioTrackSeparator,
				audioTrackMenuItem,
				otherProgramMenuItem,
				preferencesMenuItem});
			fileListMenu.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4392);
			resources.ApplyResources(fileListMenu, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4428));
			fileListMenu.Opening += new CancelEventHandler(fileListMenu_Opening);

			addFilesMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4464);
			resources.ApplyResources(addFilesMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4500));
			addFilesMenuItem.Click += new EventHandler(AddFilesClicked);

			addFilesSeparator.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4536);
			resources.ApplyResources(addFilesSeparator, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4578));

			loadListMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4620);
			resources.ApplyResources(loadListMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4658));
			loadListMenuItem.Click += new EventHandler(loadListMenuItem_Click);

			removeSelectedMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4696);
			resources.ApplyResources(removeSelectedMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4728));
			removeSelectedMenuItem.Click += new EventHandler(RemoveClicked);

			clearAllMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4760);
			resources.ApplyResources(clearAllMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4798));
			clearAllMenuItem.Click += new EventHandler(RemoveAllMenuItemClicked);

			tagsSeparator.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4836);
			resources.ApplyResources(tagsSeparator, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4878));

			tagsMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4920);
			resources.ApplyResources(tagsMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4966));
			tagsMenuItem.Click += new EventHandler(btnTags_Click);

			selectAllSeparator.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5012);
			resources.ApplyResources(selectAllSeparator, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5054));

			selectAllMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5096);
			resources.ApplyResources(selectAllMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5132));
			selectAllMenuItem.Click += new EventHandler(mnuSelectAll_Click);

			saveListMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5168);
			resources.ApplyResources(saveListMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5222));
			saveListMenuItem.Click += new EventHandler(saveListMenuItem_Click);

			playSeparator.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5276);
			resources.ApplyResources(playSeparator, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5318));

			playMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5360);
			resources.ApplyResources(playMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5406));
			playMenuItem.Click += new EventHandler(PlayMenuItemClicked);

			audioTrackSeparator.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5452);
			resources.ApplyResources(audioTrackSeparator, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5528));

			audioTrackMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5604);
			resources.ApplyResources(audioTrackMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5666));
			audioTrackMenuItem.Click += new EventHandler(TrackMenu_Click);

			otherProgramMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5728);
			resources.ApplyResources(otherProgramMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5792));
			otherProgramMenuItem.Click += new EventHandler(lnkDvdVideoConverter_Click);

			preferencesMenuItem.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5856);
			resources.ApplyResources(preferencesMenuItem, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5920));
			preferencesMenuItem.Click += new EventHandler(OnPreferences);

			SetDefaultExt(saveListDialog, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5984));
			resources.ApplyResources(saveListDialog, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5996));

			resources.ApplyResources(loadListDialog, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6036));

			animationTimer.Tick += new EventHandler(timer_Tick);

			resources.ApplyResources(presetsButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6076));
			presetsButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6116);
			buttonToolTip.SetToolTip(presetsButton, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6156)));
			presetsButton.UseVisualStyleBackColor = true;
			presetsButton.Click += new EventHandler(btnPresets_Click);

			resources.ApplyResources(moveUpButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6212));
			moveUpButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6240);
			buttonToolTip.SetToolTip(moveUpButton, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6268)));
			moveUpButton.UseVisualStyleBackColor = true;
			moveUpButton.Click += new EventHandler(upButton_Click);

			resources.ApplyResources(moveDownButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6312));
			moveDownButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6344);
			buttonToolTip.SetToolTip(moveDownButton, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6376)));
			moveDownButton.UseVisualStyleBackColor = true;
			moveDownButton.Click += new EventHandler(downButton_Click);

			resources.ApplyResources(nameFormatButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6424));
			nameFormatButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6452);
			buttonToolTip.SetToolTip(nameFormatButton, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6480)));
			nameFormatButton.UseVisualStyleBackColor = true;
			nameFormatButton.Click += new EventHandler(btnNameFormat_Click);

			resources.ApplyResources(optionsButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6524));
			optionsButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6552);
			buttonToolTip.SetToolTip(optionsButton, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6580)));
			optionsButton.UseVisualStyleBackColor = true;
			optionsButton.Click += new EventHandler(btnOptions_Click);

			refreshTimer.Tick += new EventHandler(RefreshTimerTick);

			SetBackColor(presetLabel, GetControlColor());
			resources.ApplyResources(presetLabel, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6624));
			presetLabel.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6654);

			presetCombo.DrawMode = DrawMode.OwnerDrawVariable;
			presetCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			presetCombo.DynamicItemHeight = true;
			resources.ApplyResources(presetCombo, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6684));
			presetCombo.FormattingEnabled = true;
			presetCombo.Line1Font = new Font(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6710), 8.1f);
			presetCombo.Line2Font = new Font(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6726), 7.9f);
			SetMaximumSize(presetCombo, new Size(560, 0));
			presetCombo.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6742);
			presetCombo.PreciseHeight = 30;

			categoryCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(categoryCombo, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6768));
			categoryCombo.FormattingEnabled = true;
			categoryCombo.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6798);
			SetText(categoryCombo, "");
			AddComboSelectionHandler(categoryCombo, new EventHandler(profileBox_SelectedIndexChanged));

			resources.ApplyResources(categoryLabel, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6828));
			SetBackColor(categoryLabel, GetControlColor());
			categoryLabel.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6858);

			SetBackColor(sourceFilesLabel, GetControlColor());
			resources.ApplyResources(sourceFilesLabel, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6888));
			sourceFilesLabel.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6918);

			resources.ApplyResources(browseOutputButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6948));
			browseOutputButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6978);
			browseOutputButton.UseVisualStyleBackColor = true;
			browseOutputButton.Click += new EventHandler(BrowseOutputFolderClicked);

			SetAllowDrop(fileListView, true);
			fileListView.Columns.AddRange(new ColumnHeader[] {
				nameColumn,
				durationColumn});
			fileListView.ContextMenuStrip = fileListMenu;
			fileListView.DrawBackgroundImage = true;
			SetFullRowSelect(fileListView, true);
			fileListView.HeaderStyle = ColumnHeaderStyle.None;
			SetHideSelection(fileListView, false);
			resources.ApplyResources(fileListView, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7008));
			fileListView.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7032);
			SetCompatibleStateImageBehavior(fileListView, false);
			fileListView.View = View.Details;
			AddListSelectionHandler(fileListView, new EventHandler(onSelectedIndexChanged));
			AddDragDropHandler(fileListView, new DragEventHandler(InputItemsListView_DragDrop));
			AddDragEnterHandler(fileListView, new DragEventHandler(InputItemsListView_DragEnter));
			AddMouseUpHandler(fileListView, new MouseEventHandler(lvFiles_MouseUp));

			resources.ApplyResources(nameColumn, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7056));

			resources.ApplyResources(removeButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7086));
			removeButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7114);
			removeButton.UseVisualStyleBackColor = true;
			removeButton.Click += new EventHandler(RemoveClicked);

			SetBackColor(addFilesButton, GetControlColor());
			resources.ApplyResources(addFilesButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7142));
			addFilesButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7174);
			addFilesButton.UseVisualStyleBackColor = true;
			addFilesButton.Click += new EventHandler(AddFilesClicked);

			resources.ApplyResources(convertButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7206));
			convertButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7236);
			convertButton.UseVisualStyleBackColor = true;
			convertButton.Click += new EventHandler(ConvertClicked);

			SetBackColor(outputFolderBox, GetWindowColor());
			resources.ApplyResources(outputFolderBox, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7266));
			outputFolderBox.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7302);
			AddKeyUpHandler(outputFolderBox, new KeyEventHandler(folderTextField_KeyUp));
			AddLeaveHandler(outputFolderBox, new EventHandler(folderTextField_Leave));

			resources.ApplyResources(tagsButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7338));
			tagsButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7362);
			tagsButton.UseVisualStyleBackColor = true;
			tagsButton.Click += new EventHandler(btnTags_Click);

			resources.ApplyResources(helpButton, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7386));
			helpButton.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7422);
			helpButton.UseVisualStyleBackColor = true;
			helpButton.Click += new EventHandler(OnHelpSupport);

			resources.ApplyResources(outputFolderLabel, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7458));
			SetBackColor(outputFolderLabel, GetControlColor());
			outputFolderLabel.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7484);

			this.AutoScaleMode = AutoScaleMode.None;
			resources.ApplyResources(this, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7510));
			this.Controls.Add(presetLabel);
			this.Controls.Add(presetsButton);
			this.Controls.Add(presetCombo);
			this.Controls.Add(moveUpButton);
			this.Controls.Add(moveDownButton);
			this.Controls.Add(categoryCombo);
			this.Controls.Add(categoryLabel);
			this.Controls.Add(sourceFilesLabel);
			this.Controls.Add(browseOutputButton);
			this.Controls.Add(fileListView);
			this.Controls.Add(removeButton);
			this.Controls.Add(addFilesButton);
			this.Controls.Add(convertButton);
			this.Controls.Add(outputFolderBox);
			this.Controls.Add(tagsButton);
			this.Controls.Add(nameFormatButton);
			this.Controls.Add(optionsButton);
			this.Controls.Add(helpButton);
			this.Controls.Add(outputFolderLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			SetMaximizeBox(this, false);
			SetControlName(this, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7524));
			AddActivatedHandler(this, new EventHandler(OpenCommandLineFiles));
			AddLoadHandler(this, new EventHandler(Main_Load));
			AddShownHandler(this, new EventHandler(OnFormShown));
			fileListMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
