using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Utils;

namespace UserControls
{
	/// <summary>
	/// Hosts a DateTimePicker for Type_EN and, for Type_IR, a panel holding a masked text box and a
	/// check box. SwichCalendar shows one and hides the other. Value, Checked, Format and
	/// ShowCheckBox setters always write to both sides, whatever the mode.
	/// </summary>
	public class DateTimePickerX2 : UserControlX
	{
		private DateTimePicker dateTimePickerEN;
		private MaskedTextBoxX dateTimePickerIR_Mask;
		private CheckBoxX dateTimePickerIR_Check;
		private PanelX dateTimePickerIR;
		private bool showCheckBox;
		private CalendarType calendarMode;
		private DateTimePickerFormat format_IR = DateTimePickerFormat.Long;
		private string dateTimeFormat_IR
		{
			// Joins the short format and the time format, giving "yyyy-MM-dd HH:mm:ss".
			get { return dateTimeFormatShort_IR + " " + timeFormat_IR; }
		}
		private string dateTimeFormatShort_IR = "yyyy-MM-dd";
		private string maskDate_IR
		{
			get { return maskDateShort_IR + " " + maskTime_IR; }
		}
		private string maskDateShort_IR = "0000-00-00";
		private string timeFormat_IR = "HH:mm:ss";
		private string maskTime_IR = "00:00:00";

		private void InitializeComponent()
		{
			this.dateTimePickerIR_Mask = new UserControls.MaskedTextBoxX();
			this.dateTimePickerEN = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerIR_Check = new UserControls.CheckBoxX();
			this.dateTimePickerIR = new UserControls.PanelX();
			this.dateTimePickerIR.SuspendLayout();
			this.SuspendLayout();
			//
			// dateTimePickerIR_Mask
			//
			this.dateTimePickerIR_Mask.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePickerIR_Mask.Location = new System.Drawing.Point(20, 0);
			this.dateTimePickerIR_Mask.Margin = new System.Windows.Forms.Padding(0);
			this.dateTimePickerIR_Mask.Mask = "0000-00-00 00:00:00";
			this.dateTimePickerIR_Mask.Name = "dateTimePickerIR_Mask";
			this.dateTimePickerIR_Mask.Size = new System.Drawing.Size(82, 21);
			this.dateTimePickerIR_Mask.TabIndex = 0;
			this.dateTimePickerIR_Mask.ValidatingType = typeof(System.DateTime);
			this.dateTimePickerIR_Mask.TextChanged += new System.EventHandler(this.dateTimePickerIR_Mask_TextChanged);
			this.dateTimePickerIR_Mask.Leave += new System.EventHandler(this.dateTimePickerIR_Mask_Leave);
			//
			// dateTimePickerEN
			//
			this.dateTimePickerEN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePickerEN.Location = new System.Drawing.Point(0, 0);
			this.dateTimePickerEN.Margin = new System.Windows.Forms.Padding(0);
			this.dateTimePickerEN.Name = "dateTimePickerEN";
			this.dateTimePickerEN.Size = new System.Drawing.Size(102, 21);
			this.dateTimePickerEN.TabIndex = 1;
			this.dateTimePickerEN.ValueChanged += new System.EventHandler(this.dateTimePickerEN_ValueChanged);
			//
			// dateTimePickerIR_Check
			//
			this.dateTimePickerIR_Check.Checked = true;
			this.dateTimePickerIR_Check.CheckState = System.Windows.Forms.CheckState.Checked;
			this.dateTimePickerIR_Check.Location = new System.Drawing.Point(1, 3);
			this.dateTimePickerIR_Check.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.dateTimePickerIR_Check.Name = "dateTimePickerIR_Check";
			this.dateTimePickerIR_Check.Size = new System.Drawing.Size(16, 16);
			this.dateTimePickerIR_Check.TabIndex = 2;
			this.dateTimePickerIR_Check.UseVisualStyleBackColor = true;
			this.dateTimePickerIR_Check.CheckedChanged += new System.EventHandler(this.dateTimePickerIR_Check_CheckedChanged);
			//
			// dateTimePickerIR
			//
			this.dateTimePickerIR.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePickerIR.BackColor = System.Drawing.Color.Transparent;
			this.dateTimePickerIR.Controls.Add(this.dateTimePickerIR_Check);
			this.dateTimePickerIR.Controls.Add(this.dateTimePickerIR_Mask);
			this.dateTimePickerIR.Location = new System.Drawing.Point(0, 0);
			this.dateTimePickerIR.Margin = new System.Windows.Forms.Padding(0);
			this.dateTimePickerIR.Name = "dateTimePickerIR";
			this.dateTimePickerIR.Size = new System.Drawing.Size(102, 22);
			this.dateTimePickerIR.TabIndex = 3;
			this.dateTimePickerIR.Visible = false;
			//
			// DateTimePickerX2
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.dateTimePickerEN);
			this.Controls.Add(this.dateTimePickerIR);
			this.MaximumSize = new System.Drawing.Size(103, 22);
			this.MinimumSize = new System.Drawing.Size(103, 21);
			this.Name = "DateTimePickerX2";
			this.Size = new System.Drawing.Size(103, 22);
			this.Load += new System.EventHandler(this.DateTimePickerX_Load);
			this.dateTimePickerIR.ResumeLayout(false);
			this.dateTimePickerIR.PerformLayout();
			this.ResumeLayout(false);
		}
		public DateTimePickerX2()
		{
			InitializeComponent();

		}

		private void DateTimePickerX_Load(object sender, EventArgs e)
		{
			this.SwichCalendar();
			// Reading and writing back the value runs it through the setter. The setter clamps it
			// to the limits and rewrites the mask text in the current format.
			this.Value = this.Value;
		}
		private void SwichCalendar()
		{
            switch (this.calendarMode)
			{
                case CalendarType.Type_IR:
				{
					this.dateTimePickerIR.Visible = true;
					this.dateTimePickerEN.Visible = false;
					this.dateTimePickerIR_Mask.Culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
					// The width leaves a 2 px margin: with Width 103 and Left 0 this gives 101.
					this.dateTimePickerIR.Width = this.Width - this.dateTimePickerIR.Left - 2;
					break;
				}
                case CalendarType.Type_EN:
				default:
				{
					this.dateTimePickerIR.Visible = false;
					this.dateTimePickerEN.Visible = true;
					this.dateTimePickerIR_Mask.Culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
					this.dateTimePickerEN.Width = this.Width - this.dateTimePickerEN.Left - 2;
					break;
				}
			}
		}

        public CalendarType CalendarMode
		{
			get { return this.calendarMode; }
			set
			{
				// The value is read in the old calendar and written back in the new one.
				DateTime current = this.Value;
				this.calendarMode = value;
                this.SwichCalendar();
				this.Value = current;
			}
		}

		public DateTime MaxDate
		{
			get
			{
				// In design mode the getters report the full DateTime range and the setters do
				// nothing.
				if (!this.IsDesignMode())
				{
					switch (calendarMode)
					{
                        case CalendarType.Type_IR:
							return maxDate;
                        case CalendarType.Type_EN:
                        default:
							return dateTimePickerEN.MaxDate;
					}
				}
				return DateTime.MaxValue;
			}
			set
			{
				if (!this.IsDesignMode())
				{
					switch (calendarMode)
					{
                        case CalendarType.Type_IR:
							{
								// This keeps the Type_IR maximum from ever falling below the
								// minimum. The current value is then pulled down into range.
								if (value < minDate)
									value = minDate;
								maxDate = value;
								if (Value > maxDate)
									Value = maxDate;
							}
							break;

                        case CalendarType.Type_EN:
                        default:
							{
								// DateTimePicker rejects a MaxDate beyond 9998-12-31, so larger
								// values are capped first.
								if (value > new DateTime(9998, 12, 31))
									value = new DateTime(9998, 12, 31);
								dateTimePickerEN.MaxDate = value;
							}
							break;
					}
				}
			}
		}

		public DateTime MinDate
		{
			get
			{
				if (!this.IsDesignMode())
				{
					switch (calendarMode)
					{
                        case CalendarType.Type_IR:
							return minDate;
                        case CalendarType.Type_EN:
                        default:
							return dateTimePickerEN.MinDate;
					}
				}
				return DateTime.MinValue;
			}
			set
			{
				if (!this.IsDesignMode())
				{
					switch (calendarMode)
					{
                        case CalendarType.Type_IR:
							{
								if (value > maxDate)
									value = maxDate;
								minDate = value;
								if (Value < minDate)
									Value = minDate;
							}
							break;
                        case CalendarType.Type_EN:
                        default:
							{
								dateTimePickerEN.MinDate = value;
							}
							break;
					}
				}
			}
		}

		public DateTime Value
		{
			get
			{
				DateTime result;
				switch (this.calendarMode)
				{
                    case CalendarType.Type_IR:
						{
							// DateTime.Now is the fallback when the parse helper leaves the result
							// unchanged. DateTime.Parse in the Time branch throws on text it
							// cannot read.
							result = DateTime.Now;
							switch (this.format_IR)
							{
                                case DateTimePickerFormat.Short:
	                                    CalendarTrans.ParseDate(this.calendarMode, this.dateTimePickerIR_Mask.Text, out result);
	                                break;

                                case DateTimePickerFormat.Time:
	                                    result = DateTime.Parse(this.dateTimePickerIR_Mask.Text);
	                                break;

                                case DateTimePickerFormat.Long:
                                case DateTimePickerFormat.Custom:
                                default:
									CalendarTrans.ParseDateTime(this.calendarMode, this.dateTimePickerIR_Mask.Text, out result);
									break;
							}
							return result;
						}

					default:
						{
							return this.dateTimePickerEN.Value;
						}
				}
			}
			set
			{
				// The caller's value is saved because the Type_IR clamp below must not limit what
				// the DateTimePicker receives.
				DateTime tmpValue = value;
				if (value > this.maxDate)
					value = this.maxDate;
				if (value < this.minDate)
					value = this.minDate;
				switch (this.format_IR)
				{
                    case DateTimePickerFormat.Long:
						this.dateTimePickerIR_Mask.Text = CalendarTrans.GetDateTimeStr(this.calendarMode, value);
						break;
                    case DateTimePickerFormat.Short:
						this.dateTimePickerIR_Mask.Text = CalendarTrans.GetDateStr(this.calendarMode, value);
						break;
                    case DateTimePickerFormat.Time:
						this.dateTimePickerIR_Mask.Text = value.ToString(this.timeFormat_IR);
						break;
                    case DateTimePickerFormat.Custom:
						this.dateTimePickerIR_Mask.Text = CalendarTrans.GetDateTimeStr(this.calendarMode, value);
						break;
				}
				value = tmpValue;
				// DateTimePicker throws if Value is outside its own MinDate and MaxDate, so the
				// value is clamped to that range separately.
				if (value > this.dateTimePickerEN.MaxDate)
					value = this.dateTimePickerEN.MaxDate;
				if (value < this.dateTimePickerEN.MinDate)
					value = this.dateTimePickerEN.MinDate;
				this.dateTimePickerEN.Value = value;
			}
		}
		
		public override string Text
		{
			get
			{
				if (!this.IsDesignMode())
				{
					switch (this.calendarMode)
					{
                        case CalendarType.Type_IR:
							{
								return this.dateTimePickerIR_Mask.Text;
							}
                        case CalendarType.Type_EN:
							{
								return this.dateTimePickerEN.Text;
							}
						default:
							{
								return this.dateTimePickerEN.Text;
							}
					}
				}
				else
					return DateTime.Now.ToString();
			}
			set
			{
				if (!this.IsDesignMode())
				{
					switch (this.calendarMode)
					{
                        case CalendarType.Type_IR:
							{
								DateTime tmp;
								switch (this.format_IR)
								{
                                    case DateTimePickerFormat.Short:
                                        CalendarTrans.ParseDate(this.calendarMode, value, out tmp);
                                        break;

                                    case DateTimePickerFormat.Time:
                                        tmp = DateTime.Parse(value);
                                        break;

                                    case DateTimePickerFormat.Long:
                                    case DateTimePickerFormat.Custom:
                                        CalendarTrans.ParseDateTime(calendarMode, value, out tmp);
                                        break;
                                    default:
                                        CalendarTrans.ParseDateTime(calendarMode, value, out tmp);
                                        break;
								}
								// The parsed text is clamped to the Type_IR limits before it goes
								// through the Value setter.
								if (tmp > maxDate)
									tmp = maxDate;
								if (tmp < minDate)
									tmp = minDate;
								this.Value = tmp;
								break;
							}
                        case CalendarType.Type_EN:
							{
								this.dateTimePickerEN.Text = value;
								break;
							}
						default:
							{
								this.dateTimePickerEN.Text = value;
								break;
							}
					}
				}
			}
		}

		public bool ShowCheckBox
		{
			get
			{
				switch (this.calendarMode)
				{
                    case CalendarType.Type_IR:
						return this.showCheckBox;
					default:
						return this.dateTimePickerEN.ShowCheckBox;
				}
			}
			set
			{
				this.showCheckBox = value;
				if (showCheckBox)
				{
					this.dateTimePickerIR_Mask.Enabled = this.dateTimePickerIR_Check.Checked;
					this.dateTimePickerIR_Check.Visible = true;
					// The mask starts 3 px right of the check box: 1 + 16 + 3 = 20. With Width 103
					// it becomes 82 px wide, matching the designer layout.
					this.dateTimePickerIR_Mask.Left = this.dateTimePickerIR_Check.Left + this.dateTimePickerIR_Check.Width + 3;
					this.dateTimePickerIR_Mask.Width = this.Width - this.dateTimePickerIR_Mask.Left - 1;
				}
				else
				{
					// Without the check box, the mask must stay enabled even if the hidden box is
					// unchecked.
					this.dateTimePickerIR_Mask.Enabled = true;
					this.dateTimePickerIR_Check.Visible = false;
					this.dateTimePickerIR_Mask.Left = this.dateTimePickerIR_Check.Left;
					this.dateTimePickerIR_Mask.Width = this.Width - this.dateTimePickerIR_Mask.Left - 1;
				}
				this.dateTimePickerEN.ShowCheckBox = value;
			}
		}
		public bool Checked
		{
			get
			{
				switch (this.calendarMode)
				{
                    case CalendarType.Type_IR:
						return this.dateTimePickerIR_Check.Checked;
					default:
						return this.dateTimePickerEN.Checked;
				}
			}
			set
			{
				this.dateTimePickerIR_Check.Checked = value;
				this.dateTimePickerEN.Checked = value;
			}
		}

		public string CustomFormat
		{
			get
			{
				switch (this.calendarMode)
				{
                    // In Type_IR mode the format string is fixed by Format. The setter only
                    // changes the DateTimePicker's CustomFormat.
                    case CalendarType.Type_IR:
						switch (this.format_IR)
						{
                            case DateTimePickerFormat.Long:
	                            return this.dateTimeFormat_IR;

                            case DateTimePickerFormat.Short:
	                            return this.dateTimeFormatShort_IR;

                            case DateTimePickerFormat.Time:
	                            return this.timeFormat_IR;

                            case DateTimePickerFormat.Custom:
                            default:
	                            return this.dateTimeFormat_IR;
						}
					default:
						return this.dateTimePickerEN.CustomFormat;
				}
			}
			set
			{
				this.dateTimePickerEN.CustomFormat = value;
			}
		}

		/// <summary>
		/// The mask must match the text the Value setter writes for each format: Long gives
		/// "0000-00-00 00:00:00" and Time gives "00:00:00".
		/// </summary>
		private void SwichFormat()
		{
			switch (this.format_IR)
			{
                case DateTimePickerFormat.Long:
					this.dateTimePickerIR_Mask.Mask = this.maskDate_IR;
					break;

                case DateTimePickerFormat.Short:
					this.dateTimePickerIR_Mask.Mask = this.maskDateShort_IR;
					break;

                case DateTimePickerFormat.Time:
					this.dateTimePickerIR_Mask.Mask = this.maskTime_IR;
					break;

                case DateTimePickerFormat.Custom:
                default:
					this.dateTimePickerIR_Mask.Mask = this.maskDate_IR;
					break;
			}
		}

        public DateTimePickerFormat Format
		{
			get
			{
				switch (this.calendarMode)
				{
                    case CalendarType.Type_IR:
						return this.format_IR;
					default:
						return this.dateTimePickerEN.Format;
				}
			}
			set
			{
				this.format_IR = value;
				this.SwichFormat();
				this.dateTimePickerEN.Format = value;
			}
		}

		public bool ShowUpDown
		{
			get
			{
				switch (this.calendarMode)
				{
                    case CalendarType.Type_IR:
						// The Type_IR side has no up-down mode, so the getter always reports false
						// and the setter ignores the value.
						return false;
					default:
						return this.dateTimePickerEN.ShowUpDown;
				}
			}
			set
			{
				switch (this.calendarMode)
				{
                    case CalendarType.Type_EN:
                    default:
						this.dateTimePickerEN.ShowUpDown = value;
						break;

                    case CalendarType.Type_IR:
						break;
				}
			}
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
		}

		public override Size MinimumSize
		{
			get
			{
				return base.MinimumSize;
			}
		}

		public override Size MaximumSize
		{
			get
			{
				return base.MaximumSize;
			}
			set
			{
				// An empty size is ignored. Otherwise each side is raised to at least MinimumSize:
				// with a minimum of 103x21, setting 90x30 stores 103x30.
				if (value.IsEmpty)
					return;
				if (value.Width < MinimumSize.Width)
					value.Width = MinimumSize.Width;
				if (value.Height < MinimumSize.Height)
					value.Height = MinimumSize.Height;
				base.MaximumSize = value;
			}
		}

		private DateTime minDate = DateTime.MinValue;
		private DateTime maxDate = DateTime.MaxValue;

		public event EventHandler ValueChanged;

		private void ChristianToHejri(DateTime date, out int aYear, out int aMonth, out int aDay)
		{
			PersianCalendar ps = new PersianCalendar();
			aYear = ps.GetYear(date);
			aMonth = ps.GetMonth(date);
			aDay = ps.GetDayOfMonth(date);
		}

		private bool IsDesignMode()
		{
			// Any one of these three checks counts as design mode, including running inside a
			// process named devenv.
			if ((System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Designtime) ||
				(GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null) ||
				System.Diagnostics.Process.GetCurrentProcess().ProcessName.ToLowerInvariant() == "devenv")
				return true;
			else
				return false;
		}

		private void dateTimePickerIR_Check_CheckedChanged(object sender, EventArgs e)
		{
			// The check box only toggles the mask while it is shown.
			if (this.showCheckBox)
				this.dateTimePickerIR_Mask.Enabled = this.dateTimePickerIR_Check.Checked;
		}
		private void dateTimePickerEN_ValueChanged(object sender, EventArgs e)
		{
			// The event is raised from either inner control, with that control as sender.
			if (ValueChanged != null)
				ValueChanged(sender, e);
		}
		private void dateTimePickerIR_Mask_TextChanged(object sender, EventArgs e)
		{
			// TextChanged also fires for text written by the Value setter, so setting Value raises
			// ValueChanged from here too.
			if (ValueChanged != null)
				ValueChanged(sender, e);
		}
		private void dateTimePickerIR_Mask_Leave(object sender, EventArgs e)
		{
			// The typed text is committed only in Type_IR mode and only when it is not blank. The
			// Text setter reparses it and clamps it.
			if (!string.IsNullOrWhiteSpace(this.dateTimePickerIR_Mask.Text) && (this.calendarMode == CalendarType.Type_IR))
				this.Text = this.dateTimePickerIR_Mask.Text;
		}
	}
}
