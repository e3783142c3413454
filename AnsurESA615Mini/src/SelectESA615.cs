/*
 * Shows a dialog where the user ticks one ESA615 device from "serial|link|model" entries passed to
 * UpdateSerialNumbers, each listed with a USB or ZigBee icon. Ticking a box clears the others.
 * Connect sets the connect flag and closes the dialog, while Cancel clears it. After the dialog
 * ends, the caller reads IsConnect and SelectedProSimSerialNumber. The list is filled only by
 * UpdateSerialNumbers, so it must be called before the dialog is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnsurESA615Mini
{
		internal class SelectESA615 : Form
		{
				#region private variables...
				/// <summary>
				/// Starts false. Connect_Click sets it true and btnCancel_Click sets it false.
				/// </summary>
				private bool _boolConnect;
				private IContainer components;
				private Button Connect;
				private Button btnCancel;
				private ListView lvListView;
				private ImageList imlImgeList;
				#endregion

				#region constructors...
				public SelectESA615()
				{
						try
						{
								InitializeComponent();

								lvListView.CheckBoxes = true;
								// The view has one column and its header is hidden, so each row
								// shows only its icon and text.
								lvListView.Columns.Add("Instrument Name", lvListView.Width-10);
								lvListView.HeaderStyle = ColumnHeaderStyle.None;
								lvListView.View = View.Details;
								lvListView.FullRowSelect = true;
								lvListView.LargeImageList = imlImgeList;
								lvListView.MultiSelect = false;
								lvListView.ItemCheck +=new ItemCheckEventHandler(lvListView_ItemCheck);
                                // The designer texts hold "::"-prefixed keys, so translation must
                                // run after InitializeComponent.
                                this.Text = GTranslate2.Translate(this.Text); GTranslate2.TranslateCtrls(this.Controls);;
						}
						catch (Exception ex)
						{
						}
				}

				/// <summary>
				/// Clears every other box so that at most one device is ticked.
				/// </summary>
				void lvListView_ItemCheck(object sender, ItemCheckEventArgs e)
				{
						try
						{
								for (int i = 0; i < lvListView.Items.Count; i++)
								{
										// If the user clears the box that is ticked, the others
										// are already clear, so none stays ticked and
										// SelectedProSimSerialNumber returns an empty string.
										if (e.Index != i)
										{
												lvListView.Items[i].Checked = false;
										}
								}
						}
						catch (Exception ex)
						{
						}
				}
				#endregion

				#region implementation...
				internal bool IsConnect
				{
						get
						{
								try
								{
										return _boolConnect;
								}
								catch (Exception ex)
								{
								}
								return false;
						}
				}

				internal string SelectedProSimSerialNumber
				{
						get
						{
								try
								{
										// Returns the tag of the first ticked item, which the
										// ItemCheck handler keeps as the only one.
										for (int i = 0; i < lvListView.Items.Count; i++)
										{
												if (lvListView.Items[i].Checked)
												{
														// Returns the whole raw entry from the tag, not only
														// the serial field.
														return lvListView.Items[i].Tag.ToString();
												}
										}
								}
								catch (Exception ex)
								{
								}
								return string.Empty;
						}
				}

				private void Connect_Click(object sender, EventArgs e)
				{
						try
						{
								_boolConnect = true;
								// Closing a modal dialog only hides it, so the caller can still read
								// IsConnect and the selection. (Ended by Hide, Mono leaves the
								// program's window disabled.)
								this.Close();
						}
						catch (Exception ex)
						{
						}
				}

				/// <summary>
				/// Each entry is "serial|link|model". A link of "U" means USB; anything else is
				/// shown as ZigBee. A USB entry needs all three fields. A malformed entry throws,
				/// and the swallowed exception skips it and every later entry.
				/// </summary>
				internal void UpdateSerialNumbers(string[] sSerialNo)
				{
						try
						{
								// For a one-dimensional array, GetUpperBound(0) is Length - 1. A
								// null array throws, and the exception is swallowed.
								for (int i = 0; i <= sSerialNo.GetUpperBound(0); i++)
								{
										ListViewItem lvItem = new ListViewItem();

										if (string.Compare(sSerialNo[i].Split('|')[1], "U") == 0)
										{
												// For example, "123|U|Mini" is shown as " ESA615
												// Mini SN# 123".
												lvItem.Text = @" ESA615 " + sSerialNo[i].Split('|')[2] + @" SN# " + (sSerialNo[i].Split('|')[0] != string.Empty ? sSerialNo[i].Split('|')[0] : "None");
										}
										else
										{
												// Only this branch trims spaces before the empty
												// check, so " |Z" shows " ZigBee  SN# None", while a
												// USB entry with a blank serial of " " shows the
												// blank.
												lvItem.Text = @" ZigBee  SN# " + (sSerialNo[i].Split('|')[0].Trim(' ') != string.Empty ? sSerialNo[i].Split('|')[0] : "None");
										}

										// The raw entry is kept so that SelectedProSimSerialNumber
										// can hand it back unchanged.
										lvItem.Tag = sSerialNo[i];

										if (string.Compare(sSerialNo[i].Split('|')[1], "U") == 0)
										{
												// Index 0 is the key "USB.bmp" and index 1 is
												// "Zigbee.bmp" in the image list.
												lvItem.ImageIndex = 0;
										}
										else
										{
												lvItem.ImageIndex = 1;
										}

										lvListView.Items.Add(lvItem);
										lvListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.None);
								}
								// Ticks the first device by default. With an empty array this
								// throws, so nothing is ticked.
								lvListView.Items[0].Checked = true;
						}
						catch (Exception ex)
						{
						}
				}
				#endregion

				private void btnCancel_Click(object sender, EventArgs e)
				{
						try
						{
								// Closing a modal dialog hides it and returns, so the flag below
								// is still cleared.
								this.Close();
								_boolConnect =false;
						}
						catch (Exception ex)
						{
						}
				}

				private void SelectProSim_Load(object sender, EventArgs e)
				{

				}

				#region designer...
				/// <summary>
				/// The components container owns the image list, so disposing the container
				/// releases the icons too.
				/// </summary>
				protected override void Dispose(bool disposing)
				{
						if (disposing && components != null)
						{
								components.Dispose();
						}
						base.Dispose(disposing);
				}

				/// <summary>
				/// The form has no control box, so Connect and Cancel are the buttons the user sees
				/// for closing it.
				/// </summary>
				private void InitializeComponent()
				{
						this.components = new Container();
						ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectESA615));
						this.Connect = new Button();
						this.btnCancel = new Button();
						this.lvListView = new ListView();
						this.imlImgeList = new ImageList(this.components);
						this.SuspendLayout();
						//
						// Connect
						//
						this.Connect.Location = new Point(85, 191);
						this.Connect.Name = "Connect";
						this.Connect.Size = new Size(75, 23);
						this.Connect.TabIndex = 0;
						this.Connect.Text = "21052::&Connect";
						this.Connect.UseVisualStyleBackColor = true;
						this.Connect.Click += new EventHandler(this.Connect_Click);
						//
						// btnCancel
						//
						this.btnCancel.Location = new Point(166, 191);
						this.btnCancel.Name = "btnCancel";
						this.btnCancel.Size = new Size(75, 23);
						this.btnCancel.TabIndex = 2;
						this.btnCancel.Text = "21053::&Cancel";
						this.btnCancel.UseVisualStyleBackColor = true;
						this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
						//
						// lvListView
						//
						this.lvListView.CheckBoxes = true;
						this.lvListView.FullRowSelect = true;
						this.lvListView.LargeImageList = this.imlImgeList;
						this.lvListView.Location = new Point(12, 12);
						this.lvListView.MultiSelect = false;
						this.lvListView.Name = "lvListView";
						this.lvListView.ShowGroups = false;
						this.lvListView.Size = new Size(229, 173);
						this.lvListView.SmallImageList = this.imlImgeList;
						this.lvListView.TabIndex = 3;
						this.lvListView.UseCompatibleStateImageBehavior = false;
						//
						// imlImgeList
						//
						this.imlImgeList.ImageStream = (ImageListStreamer)resources.GetObject("imlImgeList.ImageStream");
						this.imlImgeList.TransparentColor = Color.Transparent;
						this.imlImgeList.Images.SetKeyName(0, "USB.bmp");
						this.imlImgeList.Images.SetKeyName(1, "Zigbee.bmp");
						//
						// SelectESA615
						//
						this.AutoScaleDimensions = new SizeF(6F, 13F);
						this.AutoScaleMode = AutoScaleMode.Font;
						this.ClientSize = new Size(253, 224);
						this.ControlBox = false;
						this.Controls.Add(this.lvListView);
						this.Controls.Add(this.btnCancel);
						this.Controls.Add(this.Connect);
						this.FormBorderStyle = FormBorderStyle.FixedDialog;
						this.Name = "SelectESA615";
						this.ShowIcon = false;
						this.StartPosition = FormStartPosition.CenterParent;
						this.Text = "21051::Select ESA615";
						this.TopMost = true;
						this.Load += new EventHandler(this.SelectProSim_Load);
						this.ResumeLayout(false);
				}
				#endregion
		}
}
