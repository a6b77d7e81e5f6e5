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
			W0kruuBtk3 = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			plDrYMjrmH = new FolderBrowserDialog();
			uWKrs8IpWX = new OpenFileDialog();
			kEjggYEmL3 = new ContextMenuStrip(W0kruuBtk3);
			tD0gNNiVIL = new ToolStripMenuItem();
			x = new ToolStripSeparator();
			sm6g8iRPxs = new ToolStripMenuItem();
			KJdglpId39 = new ToolStripMenuItem();
			NP2gVnV67c = new ToolStripMenuItem();
			BNZgCxXmHF = new ToolStripSeparator();
			mWfgPHkxHr = new ToolStripMenuItem();
			aa = new ToolStripSeparator();
			Q1LgRKrERZ = new ToolStripMenuItem();
			y = new ToolStripMenuItem();
			lF8ghs0UUQ = new ToolStripSeparator();
			CtjgcK2Wb9 = new ToolStripMenuItem();
			XqIgZCokq1 = new ToolStripSeparator();
			ab = new ToolStripMenuItem();
			tEJgGuTECY = new ToolStripMenuItem();
			g4tgvYjq6M = new ToolStripMenuItem();
			PXbgTO3gs9 = new SaveFileDialog();
			z = new OpenFileDialog();
			V5mg4HYDVp = new System.Windows.Forms.Timer(W0kruuBtk3);
			e4RgF8EaGc = new ToolTip(W0kruuBtk3);
			D5wgq3fcnA = new Button();
			hiugOeNZQ8 = new Button();
			KfcgLqaM8s = new Button();
			BUcrwxRmRb = new Button();
			tu3gnNs5Oc = new Button();
			fwHgEWoNtI = new System.Windows.Forms.Timer(W0kruuBtk3);
			g66g00JQM6 = new Label();
			WKtgfGJhLh = new DVDVideoSoft.Controls.DoubleCombo();
			LFfg5fnxZV = new ComboBox();
			aXHgWjbSnk = new Label();
			rjCgxGC2oB = new Label();
			bHnrHcD1LU = new Button();
			NafrKYLxxV = new DVDVideoSoft.Controls.SkinListView();
			u = new ColumnHeader();
			GJnriWUojd = new ColumnHeader();
			v = new Button();
			qWmrmTHUHc = new Button();
			v0ArjKP2n2 = new Button();
			oRZrS9bffy = new TextBox();
			w = new Button();
			WJXrbb3Q8Z = new Button();
			TMKgrL69ft = new Label();
			kEjggYEmL3.SuspendLayout();
			this.SuspendLayout();

			FVyV5ggrtLw91x67fPu(uWKrs8IpWX, true);

			kEjggYEmL3.Items.AddRange(new ToolStripItem[] {
				tD0gNNiVIL,
				x,
				sm6g8iRPxs,
				KJdglpId39,
				NP2gVnV67c,
				BNZgCxXmHF,
				mWfgPHkxHr,
				aa,
				Q1LgRKrERZ,
				y,
				lF8ghs0UUQ,
				CtjgcK2Wb9,
				XqIgZCokq1,
				ab,
				tEJgGuTECY,
				g4tgvYjq6M});
			kEjggYEmL3.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4392);
			resources.ApplyResources(kEjggYEmL3, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4428));
			kEjggYEmL3.Opening += new CancelEventHandler(mnuFile_Opening);

			tD0gNNiVIL.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4464);
			resources.ApplyResources(tD0gNNiVIL, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4500));
			tD0gNNiVIL.Click += new EventHandler(AddFilesClicked);

			x.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4536);
			resources.ApplyResources(x, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4578));

			sm6g8iRPxs.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4620);
			resources.ApplyResources(sm6g8iRPxs, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4658));
			sm6g8iRPxs.Click += new EventHandler(loadModelButton_Click);

			KJdglpId39.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4696);
			resources.ApplyResources(KJdglpId39, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4728));
			KJdglpId39.Click += new EventHandler(RemoveClicked);

			NP2gVnV67c.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4760);
			resources.ApplyResources(NP2gVnV67c, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4798));
			NP2gVnV67c.Click += new EventHandler(RemoveAllMenuItemClicked);

			BNZgCxXmHF.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4836);
			resources.ApplyResources(BNZgCxXmHF, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4878));

			mWfgPHkxHr.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4920);
			resources.ApplyResources(mWfgPHkxHr, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(4966));
			mWfgPHkxHr.Click += new EventHandler(btnAdd_Click);

			aa.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5012);
			resources.ApplyResources(aa, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5054));

			Q1LgRKrERZ.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5096);
			resources.ApplyResources(Q1LgRKrERZ, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5132));
			Q1LgRKrERZ.Click += new EventHandler(mnuCheckAll_Click);

			y.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5168);
			resources.ApplyResources(y, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5222));
			y.Click += new EventHandler(saveModelButton_Click);

			lF8ghs0UUQ.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5276);
			resources.ApplyResources(lF8ghs0UUQ, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5318));

			CtjgcK2Wb9.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5360);
			resources.ApplyResources(CtjgcK2Wb9, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5406));
			CtjgcK2Wb9.Click += new EventHandler(OnViewMenuPopup);

			XqIgZCokq1.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5452);
			resources.ApplyResources(XqIgZCokq1, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5528));

			ab.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5604);
			resources.ApplyResources(ab, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5666));
			ab.Click += new EventHandler(TrackMenu_Click);

			tEJgGuTECY.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5728);
			resources.ApplyResources(tEJgGuTECY, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5792));
			tEJgGuTECY.Click += new EventHandler(lnkDvdVideoConverter_Click);

			g4tgvYjq6M.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5856);
			resources.ApplyResources(g4tgvYjq6M, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5920));
			g4tgvYjq6M.Click += new EventHandler(OnPreferences);

			jXk2CyNwqQ7fuRMi0fR(PXbgTO3gs9, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5984));
			resources.ApplyResources(PXbgTO3gs9, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(5996));

			resources.ApplyResources(z, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6036));

			V5mg4HYDVp.Tick += new EventHandler(timer_Tick);

			resources.ApplyResources(D5wgq3fcnA, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6076));
			D5wgq3fcnA.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6116);
			e4RgF8EaGc.SetToolTip(D5wgq3fcnA, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6156)));
			D5wgq3fcnA.UseVisualStyleBackColor = true;
			D5wgq3fcnA.Click += new EventHandler(btnPresets_Click);

			resources.ApplyResources(hiugOeNZQ8, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6212));
			hiugOeNZQ8.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6240);
			e4RgF8EaGc.SetToolTip(hiugOeNZQ8, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6268)));
			hiugOeNZQ8.UseVisualStyleBackColor = true;
			hiugOeNZQ8.Click += new EventHandler(upButton_Click);

			resources.ApplyResources(KfcgLqaM8s, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6312));
			KfcgLqaM8s.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6344);
			e4RgF8EaGc.SetToolTip(KfcgLqaM8s, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6376)));
			KfcgLqaM8s.UseVisualStyleBackColor = true;
			KfcgLqaM8s.Click += new EventHandler(downButton_Click);

			resources.ApplyResources(BUcrwxRmRb, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6424));
			BUcrwxRmRb.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6452);
			e4RgF8EaGc.SetToolTip(BUcrwxRmRb, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6480)));
			BUcrwxRmRb.UseVisualStyleBackColor = true;
			BUcrwxRmRb.Click += new EventHandler(btnBrowse_Click);

			resources.ApplyResources(tu3gnNs5Oc, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6524));
			tu3gnNs5Oc.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6552);
			e4RgF8EaGc.SetToolTip(tu3gnNs5Oc, resources.GetString(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6580)));
			tu3gnNs5Oc.UseVisualStyleBackColor = true;
			tu3gnNs5Oc.Click += new EventHandler(btnOptions_Click);

			fwHgEWoNtI.Tick += new EventHandler(RefreshTimerTick);

			vPEObINf0GtFnaD5ATd(g66g00JQM6, GetControlColor());
			resources.ApplyResources(g66g00JQM6, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6624));
			g66g00JQM6.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6654);

			WKtgfGJhLh.DrawMode = DrawMode.OwnerDrawVariable;
			WKtgfGJhLh.DropDownStyle = ComboBoxStyle.DropDownList;
			WKtgfGJhLh.DynamicItemHeight = true;
			resources.ApplyResources(WKtgfGJhLh, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6684));
			WKtgfGJhLh.FormattingEnabled = true;
			WKtgfGJhLh.Line1Font = new Font(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6710), 8.1f);
			WKtgfGJhLh.Line2Font = new Font(anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6726), 7.9f);
			bx(WKtgfGJhLh, new Size(560, 0));
			WKtgfGJhLh.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6742);
			WKtgfGJhLh.PreciseHeight = 30;

			LFfg5fnxZV.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(LFfg5fnxZV, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6768));
			LFfg5fnxZV.FormattingEnabled = true;
			LFfg5fnxZV.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6798);
			NIhfSYEqcYCBe13vGL(LFfg5fnxZV, "");
			UrrSwXNnXEdpmCqxMxI(LFfg5fnxZV, new EventHandler(profileBox_SelectedIndexChanged));

			resources.ApplyResources(aXHgWjbSnk, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6828));
			vPEObINf0GtFnaD5ATd(aXHgWjbSnk, GetControlColor());
			aXHgWjbSnk.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6858);

			vPEObINf0GtFnaD5ATd(rjCgxGC2oB, GetControlColor());
			resources.ApplyResources(rjCgxGC2oB, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6888));
			rjCgxGC2oB.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6918);

			resources.ApplyResources(bHnrHcD1LU, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6948));
			bHnrHcD1LU.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(6978);
			bHnrHcD1LU.UseVisualStyleBackColor = true;
			bHnrHcD1LU.Click += new EventHandler(rO1rxmm5jb);

			tmMlCONYnEdoNWuZaTm(NafrKYLxxV, true);
			NafrKYLxxV.Columns.AddRange(new ColumnHeader[] {
				u,
				GJnriWUojd});
			NafrKYLxxV.ContextMenuStrip = kEjggYEmL3;
			NafrKYLxxV.DrawBackgroundImage = true;
			nuwVZRNkd6o6tUWRkAi(NafrKYLxxV, true);
			NafrKYLxxV.HeaderStyle = ColumnHeaderStyle.None;
			bz(NafrKYLxxV, false);
			resources.ApplyResources(NafrKYLxxV, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7008));
			NafrKYLxxV.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7032);
			kjC3x1N8fKjNj1bphwE(NafrKYLxxV, false);
			NafrKYLxxV.View = View.Details;
			E93BdiN2NYJ8u8RFGkC(NafrKYLxxV, new EventHandler(onSelectedIndexChanged));
			AddDragDropHandler(NafrKYLxxV, new DragEventHandler(InputItemsListView_DragDrop));
			AddDragEnterHandler(NafrKYLxxV, new DragEventHandler(InputItemsListView_DragEnter));
			AddMouseUpHandler(NafrKYLxxV, new MouseEventHandler(lvFiles_MouseUp));

			resources.ApplyResources(u, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7056));

			resources.ApplyResources(v, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7086));
			v.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7114);
			v.UseVisualStyleBackColor = true;
			v.Click += new EventHandler(RemoveClicked);

			vPEObINf0GtFnaD5ATd(qWmrmTHUHc, GetControlColor());
			resources.ApplyResources(qWmrmTHUHc, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7142));
			qWmrmTHUHc.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7174);
			qWmrmTHUHc.UseVisualStyleBackColor = true;
			qWmrmTHUHc.Click += new EventHandler(AddFilesClicked);

			resources.ApplyResources(v0ArjKP2n2, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7206));
			v0ArjKP2n2.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7236);
			v0ArjKP2n2.UseVisualStyleBackColor = true;
			v0ArjKP2n2.Click += new EventHandler(ConvertClicked);

			vPEObINf0GtFnaD5ATd(oRZrS9bffy, GetWindowColor());
			resources.ApplyResources(oRZrS9bffy, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7266));
			oRZrS9bffy.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7302);
			AddKeyUpHandler(oRZrS9bffy, new KeyEventHandler(textBox1_KeyDown));
			AddLeaveHandler(oRZrS9bffy, new EventHandler(folderTextField_Leave));

			resources.ApplyResources(w, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7338));
			w.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7362);
			w.UseVisualStyleBackColor = true;
			w.Click += new EventHandler(btnAdd_Click);

			resources.ApplyResources(WJXrbb3Q8Z, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7386));
			WJXrbb3Q8Z.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7422);
			WJXrbb3Q8Z.UseVisualStyleBackColor = true;
			WJXrbb3Q8Z.Click += new EventHandler(OnHelpSupport);

			resources.ApplyResources(TMKgrL69ft, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7458));
			vPEObINf0GtFnaD5ATd(TMKgrL69ft, GetControlColor());
			TMKgrL69ft.Name = anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7484);

			this.AutoScaleMode = AutoScaleMode.None;
			resources.ApplyResources(this, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7510));
			this.Controls.Add(g66g00JQM6);
			this.Controls.Add(D5wgq3fcnA);
			this.Controls.Add(WKtgfGJhLh);
			this.Controls.Add(hiugOeNZQ8);
			this.Controls.Add(KfcgLqaM8s);
			this.Controls.Add(LFfg5fnxZV);
			this.Controls.Add(aXHgWjbSnk);
			this.Controls.Add(rjCgxGC2oB);
			this.Controls.Add(bHnrHcD1LU);
			this.Controls.Add(NafrKYLxxV);
			this.Controls.Add(v);
			this.Controls.Add(qWmrmTHUHc);
			this.Controls.Add(v0ArjKP2n2);
			this.Controls.Add(oRZrS9bffy);
			this.Controls.Add(w);
			this.Controls.Add(BUcrwxRmRb);
			this.Controls.Add(tu3gnNs5Oc);
			this.Controls.Add(WJXrbb3Q8Z);
			this.Controls.Add(TMKgrL69ft);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			SetMaximizeBox(this, false);
			SetControlName(this, anK6gdQT3P1rt1GhgZ.ekku4eSNqaMYWALAtW.dLJrLbn7q(7524));
			AddActivatedHandler(this, new EventHandler(OpenCommandLineFiles));
			AddLoadHandler(this, new EventHandler(Main_Shown));
			AddShownHandler(this, new EventHandler(OnFormShown));
			kEjggYEmL3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
