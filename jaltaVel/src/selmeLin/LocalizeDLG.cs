/*
 * Opens a non-modal Rhino window beside an owner dialog, showing that dialog's translatable
 * strings in an editable text area and applying edits to it. All state lives in static fields, so
 * Show must set Owner before constructing the form, because the constructor reads Owner.Icon. Show
 * must also set DialogName before showing the form, because the Shown handler uses it to load a
 * saved translation. The buttons load or save the text in the registry's language folder and apply
 * it through LocalizeEtoClass, and closing the window also closes the owner.
 */
using System;
using System.ComponentModel;
using System.IO;

using Rhino;
using Rhino.Commands;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;

using Eto.Forms;

using jaltaVel;

namespace selmeLin
{
  public class LocalizeDLG : Form
  {
      #region fields
      /// <summary>
      /// Static, so Show can fill it after the constructor builds it through InputLayout; a second
      /// window replaces it.
      /// </summary>
      static TextArea textArea;
      /// <summary>
      /// Starts true and is set false only by the Close button.
      /// </summary>
      static bool dialogresult = true;
      static int padding = 10;
      static int spacing = 10;
      /// <summary>
      /// The owner's Name property, used as the file name for loading, opening and saving.
      /// </summary>
      static string DialogName = "";
      static Dialog Owner;
      #endregion

      #region Layouts
      TableLayout InputLayout()
      {
          // control
          textArea = new TextArea();
          textArea.ReadOnly = false;
          textArea.Height = 500;
          textArea.Width = 500;

          TableLayout layout_input = new TableLayout();
          layout_input.Padding = new Eto.Drawing.Padding(padding, padding);
          layout_input.Spacing = new Eto.Drawing.Size(spacing, spacing);
          // table rows and cells
          layout_input.Rows.Add(new TableRow(null, textArea, null));
          return layout_input;
      }

      TableLayout ButtonsLayout()
      {
          Button OpenFileButton = new Button();
          Button SaveFileButton = new Button();
          Button ApplyButton = new Button();
          Button CloseButton = new Button();
          // Text
          OpenFileButton.Text = "Open";
          SaveFileButton.Text = "Save";
          ApplyButton.Text = "Apply";
          CloseButton.Text = "Close";
          // Events
          OpenFileButton.Click += OpenFileButtonClick;
          SaveFileButton.Click += SaveFileButtonClick;
          ApplyButton.Click += ApplyButtonClick;
          CloseButton.Click += OnCloseButtonClick;
          // Layout
          TableLayout layout = new TableLayout();
          layout.Padding = new Eto.Drawing.Padding(padding, padding);
          layout.Spacing = new Eto.Drawing.Size(spacing, spacing);
          // table rows and cells
          layout.Rows.Add(new TableRow(null, OpenFileButton, SaveFileButton, ApplyButton, CloseButton, null));
          return layout;
      }
      #endregion

      #region Buttons
      void ReadFile(string fileName)
      {
          try
          {
              textArea.Text = File.ReadAllText(fileName);
          }
          catch (Exception ex)
          {
              // Errors go to Rhino's command line and leave the text area unchanged.
              RhinoApp.WriteLine("Error loading file: " + ex.Message, "Error");
          }
      }



      void OpenFileButtonClick(object sender, EventArgs e)
      {
          OpenFileDialog oDialog = new OpenFileDialog();
          oDialog.Title = "Open File";
          oDialog.Filters.Add(new Eto.Forms.FileFilter("Text Files", "*.txt"));
          string langFolder = LocalizeEtoClass.GetLanguageFolder();
          if (langFolder != null)
              oDialog.Directory = new Uri(langFolder);
          // This is the same name LocalizeEtoClass.ReadFile looks for, so the file for this dialog
          // is preselected.
          oDialog.FileName = DialogName + ".txt";
          RhinoApp.WriteLine(oDialog.FileName);

          DialogResult dRes = oDialog.ShowDialog(this);

          if (dRes == DialogResult.Ok)
          {
              ReadFile(oDialog.FileName);
          }
      }




      void SaveFileButtonClick(object sender, EventArgs e)
      {
          SaveFileDialog oDialog = new SaveFileDialog();
          oDialog.Title = "Save File";
          oDialog.Filters.Add(new Eto.Forms.FileFilter("Text Files", "*.txt"));
          string langFolder = LocalizeEtoClass.GetLanguageFolder();
          if (langFolder != null)
              oDialog.Directory = new Uri(langFolder);
          // Saving as <Name>.txt in the language folder is what lets the Shown handler load the
          // file automatically next time.
          oDialog.FileName = DialogName;
         

          DialogResult dRes = oDialog.ShowDialog(this);

          if (dRes == DialogResult.Ok)
          {
              File.WriteAllText(oDialog.FileName, textArea.Text);
          }
      }

      void ApplyButtonClick(object sender, EventArgs e)
      {
          // Uses the control list that Show set up with InitControls, so the text applies to the
          // owner's controls as they are at the click.
          LocalizeEtoClass.SetAllStrings(Owner, textArea.Text);
      }

      void OnCloseButtonClick(object sender, EventArgs e)
      {
          dialogresult = false;
          this.Close();
      }
      #endregion


      void LocalizeDLG_Shown(object sender, System.EventArgs e)
      {
          // Puts this window's right edge at the owner's left edge, top-aligned. For example, an
          // owner at (800, 200) and a width of 560 give (240, 200).
          this.Location = new Eto.Drawing.Point(Owner.Location.X - this.Width, Owner.Location.Y);

          // Loads the saved translation for this dialog, if there is one, and applies it at once.
          // When no file exists txtRes is null, SetAllStrings does nothing, and the text area keeps
          // the strings that Show generated.
          string txtRes = LocalizeEtoClass.ReadFile(DialogName);
          LocalizeEtoClass.SetAllStrings(Owner, txtRes);
          if (txtRes != null)
              textArea.Text = txtRes;
      }

      void LocalizeDLG_Closed(object sender, System.EventArgs e)
      {
          // Closing this window always closes the owner dialog too.
          Owner.Close();
      }

      #region Constructor
      private LocalizeDLG()
      {
          Title = "Localize";

          Shown += LocalizeDLG_Shown;
          Closed += LocalizeDLG_Closed;

          Resizable = false;
          Icon = Owner.Icon;

          Content = new TableLayout
          {
              Padding = new Eto.Drawing.Padding(2 * padding),
              Spacing = new Eto.Drawing.Size(spacing, spacing),
              Rows = { InputLayout(), ButtonsLayout() }
          };
      }
      /// <summary>
      /// Returns right after the non-blocking Show, so the result is whatever dialogresult holds at
      /// that moment.
      /// </summary>
      public static bool Show(string title, Dialog owner)
      {
          Owner = owner;
          LocalizeDLG dialog = new LocalizeDLG();
          dialog.WindowState = WindowState.Normal;
          dialog.Topmost = true;

          LocalizeEtoClass.InitControls(Owner);

          // Filled before the form is shown, so the Shown handler can replace it when a saved file
          // exists.
          textArea.Text = LocalizeEtoClass.GetAllStrings(owner);

          object name = null;
          owner.Properties.TryGetValue("Name", out name);

          // The cast throws if Name holds a non-string. A missing Name gives null, so the
          // suggested open file name becomes ".txt".
          DialogName = (string)name;

          dialog.Show();

          return dialogresult;
      }
      #endregion
  }
}
