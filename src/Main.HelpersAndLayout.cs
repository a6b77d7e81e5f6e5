/*
 * Adds static helpers to the Main form and a nested layout adjuster for it. Each helper casts its
 * untyped object arguments to one WinForms, StringBuilder, Process, thread, culture or
 * preset-editor type and does a single property access, event subscription or call. LayoutAdjuster
 * records the starting width and location of the output folder box, the file list's first column
 * and the preset combo in Init. It then moves and resizes those controls for the material theme or
 * the other theme, for DPI above 96, and for a file list taller than its view. Init must run
 * before the adjuster's other methods, since they all read owner and the recorded values. Main
 * reaches the adjuster through ArrangeFrameCombos, AdjustFrameBoxLayout and
 * UpdateFrameColumnWidth.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Controls;
using DVDVideoSoft.PresetEditor;

namespace FreeVideoToApp
{
    public sealed partial class Main: DvsMain
    {
		/// <summary>
		/// Each helper takes its target and argument as object and casts them in the body, so an
		/// argument of the wrong type throws InvalidCastException inside the helper rather than at
		/// the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddDragDropHandler(object e, object o)
		{
			((Control)e).DragDrop += (DragEventHandler)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddDragEnterHandler(object e, object o)
		{
			((Control)e).DragEnter += (DragEventHandler)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddMouseUpHandler(object e, object o)
		{
			((Control)e).MouseUp += (MouseEventHandler)o;
		}

		/// <summary>
		/// Reads the system color at call time, so each call reflects the color scheme that is
		/// active at that moment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetControlColor()
		{
			return SystemColors.Control;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetWindowColor()
		{
			return SystemColors.Window;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddKeyUpHandler(object e, object o)
		{
			((Control)e).KeyUp += (KeyEventHandler)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddLeaveHandler(object e, object o)
		{
			((Control)e).Leave += (EventHandler)o;
		}

		/// <summary>
		/// The cast needs a ContainerControl, such as a Form or UserControl, rather than any
		/// Control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleMode(object e, AutoScaleMode o)
		{
			((ContainerControl)e).AutoScaleMode = o;
		}

		/// <summary>
		/// Returns the Control.ControlCollection as object; AddControl expects exactly that
		/// collection as its first argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object e)
		{
			return ((Control)e).Controls;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object e, object o)
		{
			((Control.ControlCollection)e).Add((Control)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormBorderStyle(object e, FormBorderStyle o)
		{
			((Form)e).FormBorderStyle = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMaximizeBox(object e, bool o)
		{
			((Form)e).MaximizeBox = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object e, object o)
		{
			((Control)e).Name = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddActivatedHandler(object e, object o)
		{
			((Form)e).Activated += (EventHandler)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddLoadHandler(object e, object o)
		{
			((Form)e).Load += (EventHandler)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddShownHandler(object e, object o)
		{
			((Form)e).Shown += (EventHandler)o;
		}

		/// <summary>
		/// ResumeControlLayout and ResumeFormLayout make the same call; passing true performs any
		/// pending layout at once, and false only lifts the suspension.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(object e, bool o)
		{
			((Control)e).ResumeLayout(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeFormLayout(object e, bool o)
		{
			((Control)e).ResumeLayout(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformControlLayout(object e)
		{
			((Control)e).PerformLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackColor(object e, Color o)
		{
			((Control)e).BackColor = o;
		}

		/// <summary>
		/// Multiselect exists only on OpenFileDialog, while SetDefaultExt below accepts any
		/// FileDialog, save dialogs included.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMultiselect(object e, bool o)
		{
			((OpenFileDialog)e).Multiselect = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDefaultExt(object e, object o)
		{
			((FileDialog)e).DefaultExt = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMaximumSize(object e, Size o)
		{
			((Control)e).MaximumSize = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetText(object e, object o)
		{
			((Control)e).Text = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddComboSelectionHandler(object e, object o)
		{
			((ComboBox)e).SelectedIndexChanged += (EventHandler)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAllowDrop(object e, bool o)
		{
			((Control)e).AllowDrop = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFullRowSelect(object e, bool o)
		{
			((ListView)e).FullRowSelect = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHideSelection(object e, bool o)
		{
			((ListView)e).HideSelection = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCompatibleStateImageBehavior(object e, bool o)
		{
			((ListView)e).UseCompatibleStateImageBehavior = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddListSelectionHandler(object e, object o)
		{
			((ListView)e).SelectedIndexChanged += (EventHandler)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonImage(object e, object o)
		{
			((ButtonBase)e).Image = (Image)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlVisible(object e, bool o)
		{
			((Control)e).Visible = o;
		}

		/// <summary>
		/// Takes any Control, not only a combo; Refresh invalidates the control and repaints it
		/// before returning.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RefreshComboBox(object e)
		{
			((Control)e).Refresh();
		}

		/// <summary>
		/// Pairs with ResumeSuspendedLayout, whose parameterless ResumeLayout performs the pending
		/// layout like ResumeLayout(true).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object e)
		{
			((Control)e).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeSuspendedLayout(object e)
		{
			((Control)e).ResumeLayout();
		}

		/// <summary>
		/// These three forward to the nested LayoutAdjuster, so e must be that adjuster; the bool
		/// selects the material theme branch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ArrangeFrameCombos(object e, bool o)
		{
			((LayoutAdjuster)e).ArrangeCombos(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AdjustFrameBoxLayout(object e, bool o)
		{
			((LayoutAdjuster)e).AdjustBoxLayout(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void UpdateFrameColumnWidth(object e)
		{
			((LayoutAdjuster)e).UpdateColumnWidth();
		}

		/// <summary>
		/// Composite formatting: "{0} of {1}" with 3 and 7 appends "3 of 7", and a placeholder
		/// index past the supplied arguments throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendFormatted(object e, object o, object a, object b)
		{
			((StringBuilder)e).AppendFormat((string)o, a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendFormatted(object e, object o, object a)
		{
			((StringBuilder)e).AppendFormat((string)o, a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendValue(object e, object o)
		{
			((StringBuilder)e).Append(o);
		}

		/// <summary>
		/// SelectedIndex is -1 when nothing is selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetComboSelectedIndex(object e)
		{
			return ((ComboBox)e).SelectedIndex;
		}

		/// <summary>
		/// Setting -1 clears the selection; an index below -1 or at or past the item count throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboSelectedIndex(object e, int o)
		{
			((ComboBox)e).SelectedIndex = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboSelectedItem(object e)
		{
			return ((ComboBox)e).SelectedItem;
		}

		/// <summary>
		/// Returns the ObjectCollection that ClearComboItems, AddComboItem and GetComboItemCount
		/// expect as their first argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetComboItems(object e)
		{
			return ((ComboBox)e).Items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearComboItems(object e)
		{
			((ComboBox.ObjectCollection)e).Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddComboItem(object e, object o)
		{
			((ComboBox.ObjectCollection)e).Add(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetComboItemCount(object e)
		{
			return ((ComboBox.ObjectCollection)e).Count;
		}

		/// <summary>
		/// Interval is in milliseconds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetTimerInterval(object e)
		{
			return ((System.Windows.Forms.Timer)e).Interval;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StartTimer(object e)
		{
			((System.Windows.Forms.Timer)e).Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseForm(object e)
		{
			((Form)e).Close();
		}

		/// <summary>
		/// True only for null or a zero-length string; text made only of spaces counts as not
		/// empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmptyText(object e)
		{
			return string.IsNullOrEmpty((string)e);
		}

		/// <summary>
		/// Ordinal comparison that ignores case: "MP4" and "mp4" give false, and two nulls give
		/// false, but null against any string gives true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DiffersIgnoringCase(object e, object o)
		{
			return !string.Equals((string)e, (string)o, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Shows the form modally with o as owner window and blocks until it closes, returning the
		/// result the form set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowFormDialog(object e, object o)
		{
			return ((Form)e).ShowDialog((IWin32Window)o);
		}

		/// <summary>
		/// ToolStripItem has its own Enabled, separate from Control.Enabled read by
		/// IsControlEnabled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetItemEnabled(object e, bool o)
		{
			((ToolStripItem)e).Enabled = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsItemEnabled(object e)
		{
			return ((ToolStripItem)e).Enabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsControlEnabled(object e)
		{
			return ((Control)e).Enabled;
		}

		/// <summary>
		/// Returns the SelectedListViewItemCollection that GetSelectedItemCount and
		/// GetSelectedItemAt expect; an index at or past the count throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedItems(object e)
		{
			return ((ListView)e).SelectedItems;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSelectedItemCount(object e)
		{
			return ((ListView.SelectedListViewItemCollection)e).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedItemAt(object e, int o)
		{
			return ((ListView.SelectedListViewItemCollection)e)[o];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemName(object e)
		{
			return ((ListViewItem)e).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemTag(object e)
		{
			return ((ListViewItem)e).Tag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ListView.ListViewItemCollection GetListItems(object e)
		{
			return ((ListView)e).Items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetListItemCount(object e)
		{
			return ((ListView.ListViewItemCollection)e).Count;
		}

		/// <summary>
		/// The SelectedIndexCollection from here is what GetSelectedIndexCount and AddSelectedIndex
		/// take; adding an index selects the item at that position.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedIndices(object e)
		{
			return ((ListView)e).SelectedIndices;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSelectedIndexCount(object e)
		{
			return ((ListView.SelectedIndexCollection)e).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSelectedIndex(object e, int o)
		{
			((ListView.SelectedIndexCollection)e).Add(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetItemSelected(object e, bool o)
		{
			((ListViewItem)e).Selected = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDropDownItems(object e)
		{
			return ((ToolStripDropDownItem)e).DropDownItems;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearMenuItems(object e)
		{
			((ToolStripItemCollection)e).Clear();
		}

		/// <summary>
		/// Creates a ToolStripItem with the given text, image and click handler, appends it to the
		/// collection and returns the new item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AddMenuItem(object e, object o, object image, object handler)
		{
			return ((ToolStripItemCollection)e).Add((string)o, (Image)image, (EventHandler)handler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMenuItemAt(object e, int o)
		{
			return ((ToolStripItemCollection)e)[o];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetItemTag(object e, object o)
		{
			((ToolStripItem)e).Tag = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetItemChecked(object e, bool o)
		{
			((ToolStripMenuItem)e).Checked = o;
		}

		/// <summary>
		/// Works on any ICollection, so it serves for any collection that implements that
		/// interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCollectionCount(object e)
		{
			return ((ICollection)e).Count;
		}

		/// <summary>
		/// Used in sequence: take StartInfo, set FileName and Arguments, then call StartProcess.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStartInfo(object e)
		{
			return ((Process)e).StartInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStartFileName(object e, object o)
		{
			((ProcessStartInfo)e).FileName = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStartFileName(object e)
		{
			return ((ProcessStartInfo)e).FileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStartArguments(object e, object o)
		{
			((ProcessStartInfo)e).Arguments = (string)o;
		}

		/// <summary>
		/// File.Exists returns false instead of throwing for null, empty or invalid paths and for
		/// files the caller cannot access.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object e)
		{
			return File.Exists((string)e);
		}

		/// <summary>
		/// Process.Start returns true when a new process resource is started and false when none is
		/// started, for example when an existing one is reused.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StartProcess(object e)
		{
			return ((Process)e).Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentThread()
		{
			return Thread.CurrentThread;
		}

		/// <summary>
		/// Reads the UI culture of the given thread; GetCultureName then gives its name, such as
		/// "en-US".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentUICulture(object e)
		{
			return ((Thread)e).CurrentUICulture;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCultureName(object e)
		{
			return ((CultureInfo)e).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OpenUrl(object e)
		{
			UrlOpener.Open((string)e);
		}

		/// <summary>
		/// Both entry names are read from the preset editor interface, which has no further use in
		/// this code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCapabilityEntryName(object e)
		{
			return ((IPresetEditor)e).CapabilityEntryName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExtenderEntryName(object e)
		{
			return ((IPresetEditor)e).ExtenderEntryName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEditorPresets(object e)
		{
			return ((IPresetEditor)e).Presets;
		}

		/// <summary>
		/// The value is assigned without a cast, so Presets takes any object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetEditorPresets(object e, object o)
		{
			((IPresetEditor)e).Presets = o;
		}

		/// <summary>
		/// Adjusts Main's controls after its theme, DPI or file list changes; Adjust is the
		/// combined entry point and the public helpers can be called on their own.
		/// </summary>
		private class LayoutAdjuster : LayoutAdjusterBase
		{
			/// <summary>
			/// Set in Init to the form as Main; every later method casts it back to Main and
			/// dereferences it.
			/// </summary>
			private object owner;
			/// <summary>
			/// Zero means not yet captured; ArrangeCombos records presetCombo's X here on its first
			/// call.
			/// </summary>
			private int comboInitialLeft;
			/// <summary>
			/// Theme value passed to the previous AdjustOnThemeChange call; starts false.
			/// </summary>
			private bool lastMaterial;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public LayoutAdjuster()
			{
				InitializeRuntime();
			}

			/// <summary>
			/// The static accessors below follow the same cast-then-access pattern as the outer
			/// helpers and are used only by the adjuster's layout methods.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetName(object e)
			{
				return ((Control)e).Name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetWidth(object e)
			{
				return ((Control)e).Width;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetColumns(object e)
			{
				return ((ListView)e).Columns;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetColumn(object e, int o)
			{
				return ((ListView.ColumnHeaderCollection)e)[o];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetColumnWidth(object e)
			{
				return ((ColumnHeader)e).Width;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Point GetLocation(object e)
			{
				return ((Control)e).Location;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetLocation(object e, Point o)
			{
				((Control)e).Location = o;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetWidth(object e, int o)
			{
				((Control)e).Width = o;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetBackgroundImage(object e)
			{
				return ((Control)e).BackgroundImage;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetHeight(object e)
			{
				return ((Control)e).Height;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RefreshControl(object e)
			{
				((Control)e).Refresh();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetTop(object e)
			{
				return ((Control)e).Top;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetHeight(object e, int o)
			{
				((Control)e).Height = o;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetItems(object e)
			{
				return ((ListView)e).Items;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetItemCount(object e)
			{
				return ((ListView.ListViewItemCollection)e).Count;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetItem(object e, int o)
			{
				return ((ListView.ListViewItemCollection)e)[o];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Rectangle GetItemBounds(object e)
			{
				return ((ListViewItem)e).Bounds;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetColumnWidth(object e, int o)
			{
				((ColumnHeader)e).Width = o;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Size GetSize(object e)
			{
				return ((Control)e).Size;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetSize(object e, Size o)
			{
				((Control)e).Size = o;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetVisible(object e, bool o)
			{
				((Control)e).Visible = o;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InitializeRuntime()
			{
				qarGcIDevvvbm9pohu.yUjLw21ittjPRxTl5l.bCGXqpEzYhm7m();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void Init(Form form)
			{
				// Base setup runs first; initialDimensions and initialLocations are then filled
				// with values keyed by string.
				base.Init(form);
				owner = form as Main;
				initialDimensions[(string)GetName(((Main)owner).outputFolderBox)] = GetWidth(((Main)owner).outputFolderBox);
				// The first column is keyed by its ColumnHeader ToString() text rather than a
				// control name; UpdateColumnWidth reads it back with the same key.
				initialDimensions[GetColumn(GetColumns(((Main)owner).fileListView), 0).ToString()] = GetColumnWidth(GetColumn(GetColumns(((Main)owner).fileListView), 0));
				initialLocations[(string)GetName(((Main)owner).outputFolderBox)] = GetLocation(((Main)owner).outputFolderBox);
				// If this width is zero, ArrangeCombos later replaces it with the combo's width at
				// that time.
				initialDimensions[(string)GetName(((Main)owner).presetCombo)] = GetWidth(((Main)owner).presetCombo);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AdjustBoxLayout(bool material)
			{
				// Positions are always computed from the recorded values, so repeated calls do not
				// add up: from X 120, Y 40 and width 300, material gives (125, 40) and width 295,
				// and the other theme gives (120, 36) and width 304.
				if (material)
				{
					SetLocation(((Main)owner).outputFolderBox, new Point(initialLocations[(string)GetName(((Main)owner).outputFolderBox)].X + 5, initialLocations[(string)GetName(((Main)owner).outputFolderBox)].Y));
					SetWidth(((Main)owner).outputFolderBox, initialDimensions[(string)GetName(((Main)owner).outputFolderBox)] - 5);
				}
				else
				{
					SetLocation(((Main)owner).outputFolderBox, new Point(initialLocations[(string)GetName(((Main)owner).outputFolderBox)].X, initialLocations[(string)GetName(((Main)owner).outputFolderBox)].Y - 4));
					SetWidth(((Main)owner).outputFolderBox, initialDimensions[(string)GetName(((Main)owner).outputFolderBox)] + 4);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected override void AdjustOnThemeChange(bool material)
			{
				// The list background is rebuilt only when this value matches the previous call.
				// Starting from false, a first call with true skips it and stores true, so a
				// second call with true redraws it.
				if (material == lastMaterial)
				{
					if (material)
					{
						((Main)owner).fileListView.SetBackground(GraphicsUtils.GetBitmapClip((Bitmap)GetBackgroundImage(owner), GetLocation(((Main)owner).fileListView).X, GetLocation(((Main)owner).fileListView).Y, GetWidth(((Main)owner).fileListView), GetHeight(((Main)owner).fileListView)));
					}
					else
					{
						((Main)owner).fileListView.SetBackground(GraphicsUtils.GetBitmapClip((Bitmap)GetBackgroundImage(owner), GetLocation(((Main)owner).fileListView).X - 2, GetLocation(((Main)owner).fileListView).Y, GetWidth(((Main)owner).fileListView), GetHeight(((Main)owner).fileListView)));
						// With no background image on the form, the list view is repainted
						// directly.
						if (GetBackgroundImage(owner) == null)
						{
							RefreshControl(((Main)owner).fileListView);
						}
					}
				}
				// Recorded on every call, whether or not the background was rebuilt.
				lastMaterial = material;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void AdjustOnDpiChange()
			{
				// 96 is the DPI of 100% scaling, so this runs only on scaled displays.
				if (((LocalizableForm)owner).dpiX > 96f)
				{
					// Stretches presetsButton to one pixel past the bottom of categoryCombo: with that
					// combo at top 100 and height 24, and presetsButton at top 90, the height becomes
					// 35.
					SetHeight(((Main)owner).presetsButton, GetTop(((Main)owner).categoryCombo) + GetHeight(((Main)owner).categoryCombo) - GetTop(((Main)owner).presetsButton) + 1);
					((Main)owner).presetCombo.PreciseHeight = 34;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void Adjust(bool material, bool themeChanged)
			{
				// On a theme change the preset combo is told the visual-styles state before the
				// list background is rebuilt. The box layout and DPI adjustments run on every
				// call.
				if (themeChanged)
				{
					((Main)owner).presetCombo.OnSystemThemeChanged(((DvsMain)owner).visualStylesEnabled);
					AdjustOnThemeChange(material);
				}
				AdjustBoxLayout(material);
				AdjustOnDpiChange();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UpdateColumnWidth()
			{
				// Total row height is estimated as the first item's height times the item count;
				// an empty list skips the check and keeps the full width.
				Rectangle bounds = default(Rectangle);
				if (GetItemCount(GetItems(((Main)owner).fileListView)) > 0)
				{
					bounds = GetItemBounds(GetItem(GetItems(((Main)owner).fileListView), 0));
					// With rows 17 pixels high, 20 items need 340 pixels; if the list is 300 high,
					// the column of initial width 400 shrinks to 378 and background drawing stops.
					if (bounds.Height * GetItemCount(GetItems(((Main)owner).fileListView)) > GetHeight(((Main)owner).fileListView))
					{
						((Main)owner).fileListView.DrawBackgroundImage = false;
						SetColumnWidth(GetColumn(GetColumns(((Main)owner).fileListView), 0), initialDimensions[GetColumn(GetColumns(((Main)owner).fileListView), 0).ToString()] - 22);
						return;
					}
				}
				((Main)owner).fileListView.DrawBackgroundImage = true;
				// Content fits, so background drawing resumes and the column returns to its
				// recorded width.
				SetColumnWidth(GetColumn(GetColumns(((Main)owner).fileListView), 0), initialDimensions[GetColumn(GetColumns(((Main)owner).fileListView), 0).ToString()]);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ArrangeCombos(bool material)
			{
				// Captured once; if the combo really sits at X 0, it is captured again on every
				// call.
				if (comboInitialLeft == 0)
				{
					comboInitialLeft = GetLocation(((Main)owner).presetCombo).X;
				}
				// Moving the combo back to its initial left and narrowing it by the same offset
				// keeps its right edge fixed. From initial left 200, current X 150 and width 350,
				// this gives X 200 and width 300, and the right edge stays at 500.
				int editWidth = comboInitialLeft - GetLocation(((Main)owner).presetCombo).X;
				SetLocation(((Main)owner).presetCombo, new Point(comboInitialLeft, GetLocation(((Main)owner).presetCombo).Y));
				SetSize(((Main)owner).presetCombo, new Size(GetSize(((Main)owner).presetCombo).Width - editWidth, GetSize(((Main)owner).presetCombo).Height));
				// Records the width left after the reset above when Init stored zero.
				if (initialDimensions[(string)GetName(((Main)owner).presetCombo)] == 0)
				{
					initialDimensions[(string)GetName(((Main)owner).presetCombo)] = GetWidth(((Main)owner).presetCombo);
				}
				// Material hides categoryLabel and categoryCombo, and extends presetCombo left to the
				// hidden combo's X, widening it by the gap. The other theme does not show them
				// again here.
				if (material)
				{
					SetVisible(((Main)owner).categoryLabel, false);
					SetVisible(((Main)owner).categoryCombo, false);
					// The width comes from the recorded width plus the gap to categoryCombo. With
					// a recorded width of 300 and the category combo at X 80 against 200, the
					// width becomes 420, and the move to X 80 keeps the right edge at 500.
					SetWidth(((Main)owner).presetCombo, initialDimensions[(string)GetName(((Main)owner).presetCombo)] + (GetLocation(((Main)owner).presetCombo).X - GetLocation(((Main)owner).categoryCombo).X));
					SetLocation(((Main)owner).presetCombo, new Point(GetLocation(((Main)owner).categoryCombo).X, GetLocation(((Main)owner).presetCombo).Y));
				}
			}
		}
    }
}
