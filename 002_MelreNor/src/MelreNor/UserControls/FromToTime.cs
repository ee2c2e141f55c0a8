/*
 * Edits one time-of-day range with two up-down time pickers and a red delete button. When a picker
 * changes, its time is copied into a cached field and TimeChanged is raised. The button only
 * raises Deleting, so removing the control is left to whoever listens. Setting From or EndTime
 * writes the picker, and the picker's change handler then refreshes the cache and raises
 * TimeChanged.
 */
using Licensing.Crypto;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace MelreNor.UserControls
{
	public class FromToTime : UserControl
	{
		/// <summary>
		/// The designer sets picker values before attaching ValueChanged, so both times are taken
		/// from the pickers here, as they are shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FromToTime()
		{
			this.components = null;
			this.InitializeComponent();
			this.startTime = this.startTimePicker.Value.TimeOfDay;
			this.endTime = this.endTimePicker.Value.TimeOfDay;
		}

		public TimeSpan From
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.startTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.startTime = value;
				// Anchors the time to today's date. When this changes the picker's value,
				// StartTimePicker_ValueChanged re-reads startTime from TimeOfDay and raises
				// TimeChanged, so a value of 25:00 would be read back as 01:00.
				this.startTimePicker.Value = new DateTime(DateTime.Today.Ticks + this.startTime.Ticks);
			}
		}

		public TimeSpan EndTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.endTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.endTime = value;
				// Works the same way as From: the end picker's ValueChanged handler re-reads the
				// time of day and raises TimeChanged.
				this.endTimePicker.Value = new DateTime(DateTime.Today.Ticks + this.endTime.Ticks);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FromToTime_Load(object sender, EventArgs e)
		{
		}

		public event EventHandler TimeChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Subscribes without a lock: builds the combined delegate from a snapshot and
				// retries if another thread replaced the field before the compare-exchange.
				EventHandler eventHandler = this.timeChangedHandler;
				for (;;)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.timeChangedHandler, value2, eventHandler2);
					if (eventHandler == eventHandler2)
					{
						break;
					}
				}
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				// Uses the same retry loop as add, but with Delegate.Remove, so removing a handler
				// that was never added leaves the list unchanged.
				EventHandler eventHandler = this.timeChangedHandler;
				for (;;)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.timeChangedHandler, value2, eventHandler2);
					if (eventHandler == eventHandler2)
					{
						break;
					}
				}
			}
		}

		public event EventHandler Deleting
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				EventHandler eventHandler = this.deletingHandler;
				for (;;)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.deletingHandler, value2, eventHandler2);
					if (eventHandler == eventHandler2)
					{
						break;
					}
				}
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				EventHandler eventHandler = this.deletingHandler;
				for (;;)
				{
					EventHandler eventHandler2 = eventHandler;
					EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
					eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.deletingHandler, value2, eventHandler2);
					if (eventHandler == eventHandler2)
					{
						break;
					}
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartTimePicker_ValueChanged(object sender, EventArgs e)
		{
			// Drops the picker's date part, and passes the picker's own event args on with this
			// control as sender.
			this.startTime = this.startTimePicker.Value.TimeOfDay;
			if (this.timeChangedHandler != null)
			{
				this.timeChangedHandler(this, e);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EndTimePicker_ValueChanged(object sender, EventArgs e)
		{
			this.endTime = this.endTimePicker.Value.TimeOfDay;
			if (this.timeChangedHandler != null)
			{
				this.timeChangedHandler(this, e);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DeleteButton_Click(object sender, EventArgs e)
		{
			// Only notifies listeners; the control stays in place unless a subscriber removes it.
			if (this.deletingHandler != null)
			{
				this.deletingHandler(this, e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the end picker at x 2 and the start picker at x 123 inside a 217-pixel panel
		/// beside the delete button, and gives both pickers the same custom format.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.startTimePicker = new DateTimePicker();
			this.endTimePicker = new DateTimePicker();
			this.middleLabel = new Label();
			this.edgeLabel = new Label();
			this.timesPanel = new Panel();
			this.deleteButton = new Button();
			this.timesPanel.SuspendLayout();
			base.SuspendLayout();
			this.startTimePicker.CustomFormat = CryptoHelper.DecryptResourceString(31418);
			this.startTimePicker.Format = DateTimePickerFormat.Custom;
			this.startTimePicker.Location = new Point(123, 2);
			this.startTimePicker.Margin = new Padding(2, 2, 2, 2);
			this.startTimePicker.Name = CryptoHelper.DecryptResourceString(31432);
			this.startTimePicker.ShowUpDown = true;
			this.startTimePicker.Size = new Size(66, 20);
			this.startTimePicker.TabIndex = 0;
			this.startTimePicker.Value = new DateTime(2017, 9, 25, 13, 29, 0, 0);
			this.startTimePicker.ValueChanged += this.StartTimePicker_ValueChanged;
			this.endTimePicker.CustomFormat = CryptoHelper.DecryptResourceString(31418);
			this.endTimePicker.Format = DateTimePickerFormat.Custom;
			this.endTimePicker.Location = new Point(2, 2);
			this.endTimePicker.Margin = new Padding(2, 2, 2, 2);
			this.endTimePicker.Name = CryptoHelper.DecryptResourceString(31472);
			this.endTimePicker.ShowUpDown = true;
			this.endTimePicker.Size = new Size(92, 20);
			this.endTimePicker.TabIndex = 0;
			this.endTimePicker.Value = new DateTime(2017, 9, 25, 13, 29, 0, 0);
			this.endTimePicker.ValueChanged += this.EndTimePicker_ValueChanged;
			this.middleLabel.AutoSize = true;
			this.middleLabel.Location = new Point(98, 3);
			this.middleLabel.Margin = new Padding(2, 0, 2, 0);
			this.middleLabel.Name = CryptoHelper.DecryptResourceString(5880);
			this.middleLabel.Size = new Size(24, 13);
			this.middleLabel.TabIndex = 1;
			this.middleLabel.Text = CryptoHelper.DecryptResourceString(31508);
			this.edgeLabel.AutoSize = true;
			this.edgeLabel.Location = new Point(192, 3);
			this.edgeLabel.Margin = new Padding(2, 0, 2, 0);
			this.edgeLabel.Name = CryptoHelper.DecryptResourceString(5916);
			this.edgeLabel.Size = new Size(17, 13);
			this.edgeLabel.TabIndex = 1;
			this.edgeLabel.Text = CryptoHelper.DecryptResourceString(31518);
			this.timesPanel.Controls.Add(this.endTimePicker);
			this.timesPanel.Controls.Add(this.middleLabel);
			this.timesPanel.Controls.Add(this.edgeLabel);
			this.timesPanel.Controls.Add(this.startTimePicker);
			this.timesPanel.Location = new Point(0, 0);
			this.timesPanel.Margin = new Padding(2, 2, 2, 2);
			this.timesPanel.Name = CryptoHelper.DecryptResourceString(6186);
			this.timesPanel.Size = new Size(217, 24);
			this.timesPanel.TabIndex = 3;
			this.deleteButton.BackColor = Color.Red;
			this.deleteButton.BackgroundImageLayout = ImageLayout.Stretch;
			this.deleteButton.Location = new Point(221, 2);
			this.deleteButton.Margin = new Padding(2, 2, 2, 2);
			this.deleteButton.Name = CryptoHelper.DecryptResourceString(31526);
			this.deleteButton.Size = new Size(18, 18);
			this.deleteButton.TabIndex = 4;
			this.deleteButton.Text = CryptoHelper.DecryptResourceString(4386);
			this.deleteButton.UseVisualStyleBackColor = false;
			this.deleteButton.Click += this.DeleteButton_Click;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.deleteButton);
			base.Controls.Add(this.timesPanel);
			base.Margin = new Padding(2, 2, 2, 2);
			base.Name = CryptoHelper.DecryptResourceString(31548);
			base.RightToLeft = RightToLeft.Yes;
			base.Size = new Size(247, 25);
			base.Load += this.FromToTime_Load;
			this.timesPanel.ResumeLayout(false);
			this.timesPanel.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Holds the start picker's time of day, kept in step by the constructor, the From setter
		/// and the start picker's ValueChanged handler.
		/// </summary>
		private TimeSpan startTime;

		/// <summary>
		/// Holds the end picker's time of day, kept in step the same way through EndTime and the
		/// end picker's handler.
		/// </summary>
		private TimeSpan endTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler timeChangedHandler;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler deletingHandler;

		private IContainer components;

		private DateTimePicker startTimePicker;

		private DateTimePicker endTimePicker;

		private Label middleLabel;

		private Label edgeLabel;

		private Panel timesPanel;

		private Button deleteButton;
	}
}
