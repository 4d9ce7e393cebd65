/*
 * Turns the text typed on this page into the character string that a barcode font draws as a
 * barcode, and shows that string in a rich text box. The constructor fills the symbology and font
 * lists according to the Edition and Family values held in XSingleton. The Encode button runs
 * EncodeBarcode, which configures the shared BarcodeFonts object for the chosen symbology,
 * encodes, caches the resulting strings in fields and hands them to SetupBarcodeDisplay, which
 * lays out the text with a separate font for each range. Font, size and as-text changes then
 * re-render the last result without encoding again, and they return early while
 * barcode.EncodedData is null. Copy selects the rendered text and copies it with its formatting,
 * and Export picks a folder and runs an XML export action.
 */
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Net.PelriNex.Barcode;
using Net.PelriNex.BarcodeSoftware.Util;
using Net.PelriNex.BarcodeSoftware.Value;
using System;
using Windows.Storage.AccessCache;
using Windows.Storage.Pickers;
using Windows.UI.Popups;

namespace Net.PelriNex {
    public sealed partial class BarcodePage : Page {
        private int FontAdded = 0;

        /// <summary>
        /// Main encoder, shared by every handler on the page. EncodeBarcode sets only the
        /// properties that apply to the chosen symbology, so settings such as GS1Compliance,
        /// EANStandards or BarcodeBearers keep their last value until a symbology that uses them is
        /// encoded again.
        /// </summary>
        BarcodeFonts barcode = new BarcodeFonts();
        /// <summary>
        /// Encoder for the EAN/UPC add-on (EXT 2 or EXT 5) drawn after the main barcode.
        /// EncodeBarcode replaces it with a new instance on every call, and the Copy branch reads
        /// its EncodedData to work out how much text to select.
        /// </summary>
        BarcodeFonts extbarcode = new BarcodeFonts();

        /// <summary>
        /// Font path applied to the main encoded run, in the form "folder/file.ttf#face".
        /// EncodeBarcode and the font-list handler write it; the size and as-text handlers read it
        /// back to re-render.
        /// </summary>
        string fontFamily = "Arial";
        /// <summary>
        /// Point size of the main run. EncodeBarcode also keeps FontSizeCombo in step with it,
        /// because the combo index is the size minus 6.
        /// </summary>
        double fontSize = 32;

        /// <summary>
        /// Font for the add-on range in SetupBarcodeDisplay. In the Trial edition EncodeBarcode
        /// overwrites it with the trial path, or with an empty string when no extension was
        /// encoded, and SetupBarcodeDisplay reads it only when an add-on range exists.
        /// </summary>
        string extfontFamily = "/FullFonts/PelriNexUPCEAN_HRTS3.ttf#CCodeUPCEAN_HRTS3";
        double extfontSize = 32;

        /// <summary>
        /// Fills the Symbology and OutputFontName lists before any selection is made, then picks a
        /// default in each. Other handlers and EncodeBarcode match on the list entry text, and the
        /// standard edition also addresses entries by index, so the text and order of the entries
        /// matter.
        /// </summary>
        public BarcodePage() {
            this.InitializeComponent();
            // Professional gets only the symbologies and fonts of its licensed Family, or all of
            // them for "Full". Trial gets every symbology with trial fonts. Any other Edition
            // value gets three symbologies and three barcode faces.
            if (XSingleton.Instance.Edition == "Professional") {
                // Each family's entries are split into several blocks so that, under "Full", the
                // symbology list comes out in the same order as the Trial list. Under a single
                // family only that family's entries appear, in the same relative order.
                if (XSingleton.Instance.Family == "I2of5" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("Codabar");
                }
                if (XSingleton.Instance.Family == "Code128" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("Code 128 Auto");
                    Symbology.Items.Add("Code 128 A");
                    Symbology.Items.Add("Code 128 B");
                    Symbology.Items.Add("Code 128 C");
                }
                if (XSingleton.Instance.Family == "Code39" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("Code 39");
                    Symbology.Items.Add("Code 39 ASCII");
                    Symbology.Items.Add("Code 93");
                }
                if (XSingleton.Instance.Family == "UPCEAN" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("EAN 13");
                    Symbology.Items.Add("EAN 8");
                    Symbology.Items.Add("EXT 2");
                    Symbology.Items.Add("EXT 5");
                }
                if (XSingleton.Instance.Family == "Code128" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("GS1 128 (UCCEAN)");
                }
                if (XSingleton.Instance.Family == "GS1Databar14" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("GS1 Databar 14");
                    Symbology.Items.Add("GS1 Databar Truncated");
                    Symbology.Items.Add("GS1 Databar Limited");
                    Symbology.Items.Add("GS1 Databar Stacked");
                    Symbology.Items.Add("GS1 Databar Stacked Omni");
                    Symbology.Items.Add("GS1 Databar Expanded");
                    Symbology.Items.Add("GS1 Databar Expanded Stacked");
                }
                if (XSingleton.Instance.Family == "I2of5" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("I2of5");
                    Symbology.Items.Add("Industrial 2 of 5");
                    Symbology.Items.Add("ITF14");
                }
                if (XSingleton.Instance.Family == "Code39" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("Modified Plessy");
                    Symbology.Items.Add("POSTNET");
                }
                if (XSingleton.Instance.Family == "UPCEAN" || XSingleton.Instance.Family == "Full") {
                    Symbology.Items.Add("UPC A");
                    Symbology.Items.Add("UPC E");
                }

                // Codabar is the first entry whenever the I2of5 family is present, so index 1
                // skips it. Under "Full" that selects "Code 128 Auto", and under "I2of5" it
                // selects "I2of5" (Codabar, I2of5, Industrial 2 of 5, ITF14).
                if (XSingleton.Instance.Family == "I2of5" || XSingleton.Instance.Family == "Full") {
                    Symbology.SelectedIndex = 1;
                } else {
                    Symbology.SelectedIndex = 0;
                }


                // Arial is always the first font entry, and the font handler builds a path from
                // the chosen entry. EncodeBarcode later selects whichever entry matches the face
                // name after '#' in its font path, and falls back to index 0 (Arial) when none
                // matches.
                OutputFontName.Items.Add("Arial");
                if (XSingleton.Instance.Family == "Code128" || XSingleton.Instance.Family == "Full") {
                    OutputFontName.Items.Add("CCode128B_HS3");
                    OutputFontName.Items.Add("CCode128_S1");
                    OutputFontName.Items.Add("CCode128_S2");
                    OutputFontName.Items.Add("CCode128_S3");
                    OutputFontName.Items.Add("CCode128_S4");
                    OutputFontName.Items.Add("CCode128_S5");
                    OutputFontName.Items.Add("CCode128_S6");
                    OutputFontName.Items.Add("CCode128_S7");
                }
                if (XSingleton.Instance.Family == "Code39" || XSingleton.Instance.Family == "Full") {
                    OutputFontName.Items.Add("CCode39_HS3");
                    OutputFontName.Items.Add("CCode39_S1");
                    OutputFontName.Items.Add("CCode39_S2");
                    OutputFontName.Items.Add("CCode39_S3");
                    OutputFontName.Items.Add("CCode39_S4");
                    OutputFontName.Items.Add("CCode39_S5");
                    OutputFontName.Items.Add("CCode39_S6");
                    OutputFontName.Items.Add("CCode39_S7");
                    OutputFontName.Items.Add("CCode93_S1");
                    OutputFontName.Items.Add("CCode93_S2");
                    OutputFontName.Items.Add("CCode93_S3");
                    OutputFontName.Items.Add("CCode93_S4");
                    OutputFontName.Items.Add("CCode93_S5");
                    OutputFontName.Items.Add("CCode93_S6");
                    OutputFontName.Items.Add("CCode93_S7");
                }
                if (XSingleton.Instance.Family == "I2of5" || XSingleton.Instance.Family == "Full") {
                    OutputFontName.Items.Add("CCodeCodabar_S1");
                    OutputFontName.Items.Add("CCodeCodabar_S2");
                    OutputFontName.Items.Add("CCodeCodabar_S3");
                    OutputFontName.Items.Add("CCodeCodabar_S4");
                    OutputFontName.Items.Add("CCodeCodabar_S5");
                    OutputFontName.Items.Add("CCodeCodabar_S6");
                    OutputFontName.Items.Add("CCodeCodabar_S7");
                }
                if (XSingleton.Instance.Family == "GS1Databar14" || XSingleton.Instance.Family == "Full") {
                    OutputFontName.Items.Add("CCodeGS1DEST");
                    OutputFontName.Items.Add("CCodeGS1DST");
                    OutputFontName.Items.Add("CCodeGS1DSTO");
                    OutputFontName.Items.Add("CCodeGS1DTR");
                    OutputFontName.Items.Add("CCodeGS1D_S1");
                    OutputFontName.Items.Add("CCodeGS1D_S2");
                    OutputFontName.Items.Add("CCodeGS1D_S3");
                    OutputFontName.Items.Add("CCodeGS1D_S4");
                    OutputFontName.Items.Add("CCodeGS1D_S5");
                    OutputFontName.Items.Add("CCodeGS1D_S6");
                    OutputFontName.Items.Add("CCodeGS1D_S7");
                }
                if (XSingleton.Instance.Family == "I2of5" || XSingleton.Instance.Family == "Full") {
                    OutputFontName.Items.Add("CCodeI2of5_HS3");
                    OutputFontName.Items.Add("CCodeI2of5_S1");
                    OutputFontName.Items.Add("CCodeI2of5_S2");
                    OutputFontName.Items.Add("CCodeI2of5_S3");
                    OutputFontName.Items.Add("CCodeI2of5_S4");
                    OutputFontName.Items.Add("CCodeI2of5_S5");
                    OutputFontName.Items.Add("CCodeI2of5_S6");
                    OutputFontName.Items.Add("CCodeI2of5_S7");
                    OutputFontName.Items.Add("CCodeIND2of5_S1");
                    OutputFontName.Items.Add("CCodeIND2of5_S2");
                    OutputFontName.Items.Add("CCodeIND2of5_S3");
                    OutputFontName.Items.Add("CCodeIND2of5_S4");
                    OutputFontName.Items.Add("CCodeIND2of5_S5");
                    OutputFontName.Items.Add("CCodeIND2of5_S6");
                    OutputFontName.Items.Add("CCodeIND2of5_S7");
                    OutputFontName.Items.Add("CCodeITF_S1");
                    OutputFontName.Items.Add("CCodeITF_S2");
                    OutputFontName.Items.Add("CCodeITF_S3");
                    OutputFontName.Items.Add("CCodeITF_S4");
                    OutputFontName.Items.Add("CCodeITF_S5");
                    OutputFontName.Items.Add("CCodeITF_S6");
                    OutputFontName.Items.Add("CCodeITF_S7");
                }
                if (XSingleton.Instance.Family == "Code39" || XSingleton.Instance.Family == "Full") {
                    OutputFontName.Items.Add("CCodeMSI_S1");
                    OutputFontName.Items.Add("CCodeMSI_S2");
                    OutputFontName.Items.Add("CCodeMSI_S3");
                    OutputFontName.Items.Add("CCodeMSI_S4");
                    OutputFontName.Items.Add("CCodeMSI_S5");
                    OutputFontName.Items.Add("CCodeMSI_S6");
                    OutputFontName.Items.Add("CCodeMSI_S7");
                    OutputFontName.Items.Add("CCodePostnet");
                }
                if (XSingleton.Instance.Family == "UPCEAN" || XSingleton.Instance.Family == "Full") {
                    OutputFontName.Items.Add("CCodeUPCEANA_HRBS1");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRBS2");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRBS3");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRBS4");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRBS5");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRBS6");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRBS7");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRTS1");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRTS2");
                    OutputFontName.Items.Add("CCodeUPCEANA_HRTS3");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRBS1");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRBS2");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRBS3");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRBS4");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRBS5");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRBS6");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRBS7");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRTS1");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRTS2");
                    OutputFontName.Items.Add("CCodeUPCEANB_HRTS3");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRBS1");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRBS2");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRBS3");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRBS4");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRBS5");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRBS6");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRBS7");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRTS1");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRTS2");
                    OutputFontName.Items.Add("CCodeUPCEAN_HRTS3");
                    OutputFontName.Items.Add("CCodeUPCEAN_S1");
                    OutputFontName.Items.Add("CCodeUPCEAN_S2");
                    OutputFontName.Items.Add("CCodeUPCEAN_S3");
                    OutputFontName.Items.Add("CCodeUPCEAN_S4");
                    OutputFontName.Items.Add("CCodeUPCEAN_S5");
                    OutputFontName.Items.Add("CCodeUPCEAN_S6");
                    OutputFontName.Items.Add("CCodeUPCEAN_S7");
                }
                // Index 4 is the fifth entry. Under "Full" or "Code128" that is "CCode128_S3"
                // (Arial, CCode128B_HS3, S1, S2, S3). Under "Code39" it is "CCode39_S3", and other
                // families land on whichever face happens to be fifth.
                OutputFontName.SelectedIndex = 4;

            } else if (XSingleton.Instance.Edition == "Trial") {
                Symbology.Items.Add("Codabar");
                Symbology.Items.Add("Code 128 Auto");
                Symbology.Items.Add("Code 128 A");
                Symbology.Items.Add("Code 128 B");
                Symbology.Items.Add("Code 128 C");
                Symbology.Items.Add("Code 39");
                Symbology.Items.Add("Code 39 ASCII");
                Symbology.Items.Add("Code 93");
                Symbology.Items.Add("EAN 13");
                Symbology.Items.Add("EAN 8");
                Symbology.Items.Add("EXT 2");
                Symbology.Items.Add("EXT 5");
                Symbology.Items.Add("GS1 128 (UCCEAN)");
                Symbology.Items.Add("GS1 Databar 14");
                Symbology.Items.Add("GS1 Databar Truncated");
                Symbology.Items.Add("GS1 Databar Limited");
                Symbology.Items.Add("GS1 Databar Stacked");
                Symbology.Items.Add("GS1 Databar Stacked Omni");
                Symbology.Items.Add("GS1 Databar Expanded");
                Symbology.Items.Add("GS1 Databar Expanded Stacked");
                Symbology.Items.Add("I2of5");
                Symbology.Items.Add("Industrial 2 of 5");
                Symbology.Items.Add("ITF14");
                Symbology.Items.Add("Modified Plessy");
                Symbology.Items.Add("POSTNET");
                Symbology.Items.Add("UPC A");
                Symbology.Items.Add("UPC E");
                // Index 1 selects "Code 128 Auto", since Codabar is first.
                Symbology.SelectedIndex = 1;

                // Trial offers only the S3-style trial faces, plus Arial. Each entry ends in
                // "_Trial", which the font handler keeps when it builds the trial path.
                OutputFontName.Items.Add("Arial");
                OutputFontName.Items.Add("CCode128_S3_Trial");
                OutputFontName.Items.Add("CCode39_S3_Trial");
                OutputFontName.Items.Add("CCode93_S3_Trial");
                OutputFontName.Items.Add("CCodeCodabar_S3_Trial");
                OutputFontName.Items.Add("CCodeGS1DEST_Trial");
                OutputFontName.Items.Add("CCodeGS1DST_Trial");
                OutputFontName.Items.Add("CCodeGS1DSTO_Trial");
                OutputFontName.Items.Add("CCodeGS1DTR_Trial");
                OutputFontName.Items.Add("CCodeGS1D_S3_Trial");
                OutputFontName.Items.Add("CCodeI2of5_S3_Trial");
                OutputFontName.Items.Add("CCodeIND2of5_S3_Trial");
                OutputFontName.Items.Add("CCodeITF_S3_Trial");
                OutputFontName.Items.Add("CCodeMSI_S3_Trial");
                OutputFontName.Items.Add("CCodePostnet_Trial");
                OutputFontName.Items.Add("CCodeUPCEANA_HRBS3_Trial");
                OutputFontName.Items.Add("CCodeUPCEANA_HRTS3_Trial");
                OutputFontName.Items.Add("CCodeUPCEANB_HRBS3_Trial");
                OutputFontName.Items.Add("CCodeUPCEANB_HRTS3_Trial");
                OutputFontName.Items.Add("CCodeUPCEAN_HRBS3_Trial");
                OutputFontName.Items.Add("CCodeUPCEAN_HRTS3_Trial");
                OutputFontName.Items.Add("CCodeUPCEAN_S3_Trial");
                // Index 1 selects "CCode128_S3_Trial", which matches the default "Code 128 Auto"
                // symbology.
                OutputFontName.SelectedIndex = 1;
            } else {
                // Symbology_SelectionChanged and EncodeBarcode identify these three entries by
                // index (0 Code 39, 1 Industrial 2 of 5, 2 POSTNET), so their order must stay as
                // it is.
                Symbology.Items.Add("Code 39");
                Symbology.Items.Add("Industrial 2 of 5");
                Symbology.Items.Add("POSTNET");
                Symbology.SelectedIndex = 0;

                OutputFontName.Items.Add("Arial");
                OutputFontName.Items.Add("CCode39_S3");
                OutputFontName.Items.Add("CCodeIND2of5_S3");
                OutputFontName.Items.Add("CCodePostnet");
                // Index 1 selects "CCode39_S3", which matches the default Code 39 symbology.
                OutputFontName.SelectedIndex = 1;
            }
        }

        private void itemListScrollViewer3_Tapped_1(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e) {

        }

        private void Symbology_Tapped_1(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e) {

        }

        /// <summary>
        /// Re-renders the last encoded barcode in the face chosen from the list, without encoding
        /// again. EncodeBarcode detaches this handler while it syncs the list to its own font, so
        /// the handler only runs on changes made by the user.
        /// </summary>
        private void OutputFontName_SelectionChanged_1(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e) {
            // The null checks let the handler return when it runs before the named controls exist
            // or before anything has been encoded.
            if (OutputTextBox == null) {
                return;
            }
            if (OutputFontName == null) {
                return;
            }
            if (barcode == null || barcode.EncodedData == null) { return; }
            // The list entry is the face name, and it also gives the file name once its first five
            // characters are cut off. For "Arial" the cut leaves an empty string.
            string ff = OutputFontName.SelectedItem.ToString();
            if (XSingleton.Instance.Edition == "Professional") {
                // The leading "CCode" is replaced by "PelriNex", so "CCode128_S3" gives
                // "/FullFonts/PelriNex" + "128_S3" + ".ttf#CCode128_S3". The file name is built
                // from the list entry, while the face name after '#' is the entry itself.
                fontFamily = "/FullFonts/PelriNex" + ff.Substring(5) + ".ttf#" + ff;
                // The size comes from the combo and not from the fontSize field: index 18 gives 6
                // + 18 = 24 pt. SetupBarcodeDisplay then applies the new face to the main run and,
                // unless the face is exactly "Arial", the ext font to the add-on run.
                SetupBarcodeDisplay(fontFamily, FontSizeCombo.SelectedIndex + 6);
            } else if (XSingleton.Instance.Edition == "Trial") {
                // Trial paths take the same shape; the Trial list entries already end in "_Trial".
                // For example, "CCode39_S3_Trial" gives
                // "/TrialFonts/PelriNex39_S3_Trial.ttf#CCode39_S3_Trial".
                fontFamily = "/TrialFonts/PelriNex" + ff.Substring(5) + ".ttf#" + ff;
                SetupBarcodeDisplay(fontFamily, FontSizeCombo.SelectedIndex + 6);
            } else {
                if (ff == "CCode39_S3") {
                    fontFamily = "/Fonts/PelriNex" + ff.Substring(5) + ".ttf#" + ff;
                }
                if (ff == "CCodeIND2of5_S3") {
                    fontFamily = "/Fonts/PelriNex" + ff.Substring(5) + ".ttf#" + ff;
                }
                if (ff == "CCodePostnet") {
                    fontFamily = "/Fonts/PelriNex" + ff.Substring(5) + ".ttf#" + ff;
                }
                if (ff != "CCode39_S3" && ff != "CCodeIND2of5_S3" && ff != "CCodePostnet") {
                    fontFamily = "Arial";
                }

                // This edition never adds an EAN header or an add-on, so the whole box is reset to
                // the bare encoded data and restyled with one font for all of the text. The size
                // is left as it was.
                OutputTextBox.Document.SetText(TextSetOptions.None, barcode.EncodedData);
                OutputTextBox.Document.Selection.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                OutputTextBox.FontFamily = new FontFamily(fontFamily);
            }
        }

        /// <summary>
        /// Resets the option panels, the check-digit toggle and the sample input to suit the chosen
        /// symbology; it does not encode. The user must still press Encode to see the new barcode.
        /// </summary>
        private void Symbology_SelectionChanged_1(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e) {
            // CheckToggle is null while the page is still being built, so selection changes made
            // then are ignored.
            if (CheckToggle == null) {
                return;
            }
            // The entry text chosen here is compared with the same strings that EncodeBarcode uses
            // to pick the symbology.
            string Symb = (sender as ComboBox).SelectedItem.ToString();
            if (XSingleton.Instance.Edition == "Professional" || XSingleton.Instance.Edition == "Trial") {
                // Every optional panel is collapsed and every option is restored to its default
                // first. The tests below then re-show only what the chosen symbology needs, so no
                // panel from the previous choice stays visible.
                EANGrid.Visibility = Visibility.Collapsed;
                BearerGrid.Visibility = Visibility.Collapsed;
                SegmentGrid.Visibility = Visibility.Collapsed;
                StrictGS1Grid.Visibility = Visibility.Collapsed;
                ExtensionGrid.Visibility = Visibility.Collapsed;
                // The input box spans all three grid columns unless the EAN/UPC extension box is
                // shown, in which case it shrinks to one column to make room.
                InputGrid.SetValue(Grid.ColumnSpanProperty, 3);
                ISBNCombo.IsEnabled = false;
                ISBNCombo.SelectedIndex = 0;
                ExtendedToggle.IsOn = false;
                BearerBar.SelectedIndex = 0;
                StrictGS1Compliance.IsOn = true;
                // Default sample input, kept for symbologies that set no sample of their own
                // below.
                InputTextBox.Text = "12345678";

                // Codabar gets its own sample, and its check-digit toggle is disabled and switched
                // off.
                if (Symb == "Codabar") {
                    InputTextBox.Text = "A123456A";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                // The Code 128 variants and GS1 128 get no user-controlled check digit. GS1 128
                // also gets an AI-bracketed sample and the strict-compliance switch, which
                // EncodeBarcode reads.
                if (Symb == "Code 128 Auto" || Symb == "Code 128 A" || Symb == "Code 128 B" || Symb == "Code 128 C" ||
                    Symb == "GS1 128 (UCCEAN)") {
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                    if (Symb == "GS1 128 (UCCEAN)") {
                        InputTextBox.Text = "(10)12345678";
                        StrictGS1Grid.Visibility = Visibility.Visible;
                    }
                }
                // EAN/UPC types show the EAN options. ISBN/ISSN choice is enabled only for EAN 13,
                // and the extension box appears only for the four main types, because EXT 2 and
                // EXT 5 are themselves the add-on symbols. Clearing the extension box means a new
                // selection starts without an add-on.
                if (Symb == "EAN 13" || Symb == "EAN 8" || Symb == "UPC A" || Symb == "UPC E" || Symb == "EXT 2" || Symb == "EXT 5") {
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                    EANGrid.Visibility = Visibility.Visible;
                    if (Symb == "EAN 13") {
                        ISBNCombo.IsEnabled = true;
                    }
                    if (Symb == "EAN 13" || Symb == "EAN 8" || Symb == "UPC A" || Symb == "UPC E") {
                        InputGrid.SetValue(Grid.ColumnSpanProperty, 1);
                        ExtensionGrid.Visibility = Visibility.Visible;
                        ExtensionTextBox.Text = "";
                    }
                }
                // For the symbologies below, the toggle is enabled and its default differs by
                // type: off for Code 39, Code 39 ASCII and ITF14, on for Code 93, I2of5,
                // Industrial 2 of 5 and Modified Plessy.
                if (Symb == "Code 39") {
                    CheckToggle.IsEnabled = true;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "Code 39 ASCII") {
                    CheckToggle.IsEnabled = true;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "Code 93") {
                    CheckToggle.IsEnabled = true;
                    CheckToggle.IsOn = true;
                }
                if (Symb == "I2of5") {
                    CheckToggle.IsEnabled = true;
                    CheckToggle.IsOn = true;
                }
                // ITF14 additionally shows the bearer-bar choice, which EncodeBarcode maps to
                // TopBottom for index 0 and to Rectangle otherwise.
                if (Symb == "ITF14") {
                    BearerGrid.Visibility = Visibility.Visible;
                    CheckToggle.IsEnabled = true;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "Industrial 2 of 5") {
                    CheckToggle.IsEnabled = true;
                    CheckToggle.IsOn = true;
                }
                // POSTNET has no user-controlled check digit.
                if (Symb == "POSTNET") {
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "Modified Plessy") {
                    CheckToggle.IsEnabled = true;
                    CheckToggle.IsOn = true;
                }
                // The GS1 Databar types each get a 14-digit sample and no user-controlled check
                // digit.
                if (Symb == "GS1 Databar 14") {
                    InputTextBox.Text = "12401234567898";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "GS1 Databar Stacked") {
                    InputTextBox.Text = "12401234567898";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "GS1 Databar Limited") {
                    InputTextBox.Text = "15012345678907";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "GS1 Databar Truncated") {
                    InputTextBox.Text = "12401234567898";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "GS1 Databar Stacked") {
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                if (Symb == "GS1 Databar Stacked Omni") {
                    InputTextBox.Text = "83012345678953";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                // The Expanded types take bracketed AI data instead of a bare 14-digit number.
                if (Symb == "GS1 Databar Expanded") {
                    InputTextBox.Text = "(01)90012345678908(3103)001750";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
                // Only Expanded Stacked shows the segments choice, which EncodeBarcode turns into
                // NumSegmentsPerRow.
                if (Symb == "GS1 Databar Expanded Stacked") {
                    SegmentGrid.Visibility = Visibility.Visible;
                    InputTextBox.Text = "(01)98898765432106(3202)012345(15)991231";
                    CheckToggle.IsEnabled = false;
                    CheckToggle.IsOn = false;
                }
            } else {
                // Standard edition: Code 39 (0) and Industrial 2 of 5 (1) allow a check digit,
                // while POSTNET (2) does not. The toggle's on/off state is left as it was, and
                // EncodeBarcode still reads it for every type.
                if (Symbology.SelectedIndex == 0) {
                    CheckToggle.IsEnabled = true;
                } else if (Symbology.SelectedIndex == 1) {
                    CheckToggle.IsEnabled = true;
                } else if (Symbology.SelectedIndex == 2) {
                    CheckToggle.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Re-renders the last result at the chosen size without encoding. The size is the combo
        /// index plus 6, so index 0 gives 6 pt and index 18 gives 24 pt. Unlike the font handler,
        /// this one stores the size in fontSize, which the as-text handler reuses.
        /// </summary>
        private void FontSizeCombo_SelectionChanged_1(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e) {
            if (OutputTextBox == null) {
                return;
            }
            if (barcode == null || barcode.EncodedData == null) { return; }
            fontSize = FontSizeCombo.SelectedIndex + 6;
            SetupBarcodeDisplay(fontFamily, (float)fontSize);
        }

        /// <summary>
        /// Configures the shared encoder from the page controls, encodes, caches the results in
        /// m_Encoded, m_eanText and m_extEncoded, and renders them. An exception thrown by encode
        /// propagates to Action_Click, which shows it in an error dialog.
        /// </summary>
        void EncodeBarcode(bool SetFont) {
            if (InputTextBox == null) {
                return;
            }
            // asText is null while the page is still being built, so the method returns before
            // using it.
            if (asText == null) {
                return;
            }
            // The as-text box is cleared first, so a fresh result is always shown in its barcode
            // font.
            asText.IsChecked = false;
            barcode.Data = InputTextBox.Text;
            // The check digit is reset to No and set to Yes only when the toggle is on, so no
            // earlier setting carries over.
            barcode.CheckDigit = BarcodeFonts.YesNoEnum.No;

            // A new add-on encoder for each run, so no add-on data from an earlier encode carries
            // over.
            extbarcode = new BarcodeFonts();

            // For each symbology, fontFamily2 holds the trial counterpart of the full font path,
            // and extSubFontFamily holds the trial counterpart for the add-on. Both are swapped in
            // at the end when the edition is Trial.
            string fontFamily2 = "";
            string extHumanText = "";
            string extSubFontFamily = "";

            // The cached strings are cleared before encoding, so a symbology branch that fails
            // leaves nothing from the previous barcode behind.
            m_Encoded = "";
            m_eanText = "";
            m_extEncoded = "";

            if (CheckToggle.IsOn) {
                barcode.CheckDigit = BarcodeFonts.YesNoEnum.Yes;
            }

            // Professional and Trial share one path: each branch sets the full-font path and its
            // trial twin, and the trial one replaces it after the branches. Every entry of the
            // symbology list matches exactly one of the blocks below.
            if (XSingleton.Instance.Edition == "Professional" || XSingleton.Instance.Edition == "Trial") {
                // 24 pt is the default, and only POSTNET (9) and GS1 Databar Stacked Omni (48)
                // override it below.
                fontSize = 24;
                extfontSize = 24;
                string Symb = Symbology.SelectedItem.ToString();
                if (Symb == "Codabar") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.CodeCodabar;
                    fontFamily = "/FullFonts/PelriNexCodabar_S3.ttf#CCodeCodabar_S3";
                    fontFamily2 = "/TrialFonts/PelriNexCodabar_S3_Trial.ttf#CCodeCodabar_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "Code 128 Auto" || Symb == "Code 128 A" || Symb == "Code 128 B" || Symb == "Code 128 C" ||
                    Symb == "GS1 128 (UCCEAN)") {
                    if (Symb == "Code 128 Auto") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code128Auto;
                    }
                    if (Symb == "Code 128 A") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code128A;
                    }
                    if (Symb == "Code 128 B") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code128B;
                    }
                    if (Symb == "Code 128 C") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code128C;
                    }
                    // GS1 compliance is on unless the strict switch has been turned off. Other
                    // Code 128 variants do not touch this property, so it keeps its last value.
                    if (Symb == "GS1 128 (UCCEAN)") {
                        barcode.GS1Compliance = BarcodeFonts.YesNoEnum.Yes;
                        if (StrictGS1Compliance.IsOn == false) {
                            barcode.GS1Compliance = BarcodeFonts.YesNoEnum.No;
                        }
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.UCCEAN;
                    }
                    // All Code 128 variants, including GS1 128, share one font, because they
                    // differ only in how the library encodes the data.
                    fontFamily = "/FullFonts/PelriNex128_S3.ttf#CCode128_S3";
                    fontFamily2 = "/TrialFonts/PelriNex128_S3_Trial.ttf#CCode128_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "EAN 13" || Symb == "EAN 8" || Symb == "UPC A" || Symb == "UPC E" || Symb == "EXT 2" || Symb == "EXT 5") {
                    if (Symb == "EAN 13") {
                        // ISBN combo indices 0 to 3 map to None, ISSN, ISBN and ISBN13. When
                        // EANStandards is not None, SetupBarcodeDisplay adds the EANText header
                        // line above the barcode.
                        if (ISBNCombo.SelectedIndex == 0) {
                            barcode.EANStandards = BarcodeFonts.EANStandardsEnum.None;
                        } else if (ISBNCombo.SelectedIndex == 1) {
                            barcode.EANStandards = BarcodeFonts.EANStandardsEnum.ISSN;
                        } else if (ISBNCombo.SelectedIndex == 2) {
                            barcode.EANStandards = BarcodeFonts.EANStandardsEnum.ISBN;
                        } else if (ISBNCombo.SelectedIndex == 3) {
                            barcode.EANStandards = BarcodeFonts.EANStandardsEnum.ISBN13;
                        }
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.EAN13;
                    }
                    if (Symb == "EAN 8") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.EAN8;
                    }
                    if (Symb == "UPC A") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.UPCA;
                    }
                    if (Symb == "UPC E") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.UPCE;
                    }
                    if (Symb == "EXT 2") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.EXT2;
                    }
                    if (Symb == "EXT 5") {
                        barcode.BarcodeType = BarcodeFonts.BarcodeEnum.EXT5;
                    }

                    // With Extended on, the main run uses the HRBS3 face, except that EXT 2 and
                    // EXT 5 use the HRTS3 face. With it off, every type uses the plain S3 face.
                    if (ExtendedToggle.IsOn) {
                        barcode.Extended = BarcodeFonts.YesNoEnum.Yes;
                        fontFamily = "/FullFonts/PelriNexUPCEAN_HRBS3.ttf#CCodeUPCEAN_HRBS3";
                        fontFamily2 = "/TrialFonts/PelriNexUPCEAN_HRBS3_Trial.ttf#CCodeUPCEAN_HRBS3_Trial";
                        if (Symb == "EXT 2" || Symb == "EXT 5") {
                            fontFamily = "/FullFonts/PelriNexUPCEAN_HRTS3.ttf#CCodeUPCEAN_HRTS3";
                            fontFamily2 = "/TrialFonts/PelriNexUPCEAN_HRTS3_Trial.ttf#CCodeUPCEAN_HRTS3_Trial";
                        }
                    } else {
                        barcode.Extended = BarcodeFonts.YesNoEnum.No;
                        fontFamily = "/FullFonts/PelriNexUPCEAN_S3.ttf#CCodeUPCEAN_S3";
                        fontFamily2 = "/TrialFonts/PelriNexUPCEAN_S3_Trial.ttf#CCodeUPCEAN_S3_Trial";
                    }
                    // An add-on is encoded only for the four main EAN/UPC types and only when the
                    // extension box is not empty.
                    if (ExtensionTextBox.Text != "") {
                        if (Symb == "EAN 13" || Symb == "EAN 8" || Symb == "UPC A" || Symb == "UPC E") {
                            string s = ExtensionTextBox.Text;
                            // Three or more characters select EXT 5 and are left-padded with zeros
                            // to five, so "123" becomes "00123". Five or more are passed through
                            // unchanged. One or two characters select EXT 2, and a single one is
                            // padded, so "7" becomes "07".
                            if (s.Length > 2) {
                                if (s.Length < 5) {
                                    int padCount = 5 - s.Length;
                                    for (int i = 0; i < padCount; i++) {
                                        s = "0" + s;
                                    }
                                }
                                extbarcode.Data = s;
                                extbarcode.BarcodeType = BarcodeFonts.BarcodeEnum.EXT5;
                            } else {
                                if (s.Length < 2) {
                                    s = "0" + s;
                                }
                                extbarcode.Data = s;
                                extbarcode.BarcodeType = BarcodeFonts.BarcodeEnum.EXT2;
                            }

                            // The add-on face follows the main run: plain S3 when Extended is off
                            // and HRTS3 when it is on, each with its trial twin.
                            if (barcode.Extended == BarcodeFonts.YesNoEnum.No) {
                                extfontFamily = "/FullFonts/PelriNexUPCEAN_S3.ttf#CCodeUPCEAN_S3";
                                extSubFontFamily = "/TrialFonts/PelriNexUPCEAN_S3_Trial.ttf#CCodeUPCEAN_S3_Trial";
                            } else {
                                extfontFamily = "/FullFonts/PelriNexUPCEAN_HRTS3.ttf#CCodeUPCEAN_HRTS3";
                                extSubFontFamily = "/TrialFonts/PelriNexUPCEAN_HRTS3_Trial.ttf#CCodeUPCEAN_HRTS3_Trial";
                            }

                            // The add-on is encoded before the main symbol. Its human text is
                            // appended to the readable text, and its encoded data goes into the
                            // add-on range of the display.
                            extbarcode.encode();
                            extHumanText = extbarcode.HumanText;
                            m_extEncoded = extbarcode.EncodedData;
                        }
                    }
                    // EANText is cached for the EAN 13 header line, which SetupBarcodeDisplay adds
                    // only when an EAN standard is set.
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                    m_eanText = barcode.EANText;
                }
                if (Symb == "Code 39") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code39;
                    fontFamily = "/FullFonts/PelriNex39_S3.ttf#CCode39_S3";
                    fontFamily2 = "/TrialFonts/PelriNex39_S3_Trial.ttf#CCode39_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "Code 39 ASCII") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code39ASCII;
                    fontFamily = "/FullFonts/PelriNex39_S3.ttf#CCode39_S3";
                    fontFamily2 = "/TrialFonts/PelriNex39_S3_Trial.ttf#CCode39_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "Code 93") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code93;
                    fontFamily = "/FullFonts/PelriNex93_S3.ttf#CCode93_S3";
                    fontFamily2 = "/TrialFonts/PelriNex93_S3_Trial.ttf#CCode93_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "I2of5") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.I2of5;
                    fontFamily = "/FullFonts/PelriNexI2of5_S3.ttf#CCodeI2of5_S3";
                    fontFamily2 = "/TrialFonts/PelriNexI2of5_S3_Trial.ttf#CCodeI2of5_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                // Bearer index 0 selects TopBottom, and any other index selects Rectangle.
                if (Symb == "ITF14") {
                    if (BearerBar.SelectedIndex == 0) {
                        barcode.BarcodeBearers = BarcodeFonts.BearersEnum.TopBottom;
                    } else {
                        barcode.BarcodeBearers = BarcodeFonts.BearersEnum.Rectangle;
                    }
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.ITF14;
                    fontFamily = "/FullFonts/PelriNexITF_S3.ttf#CCodeITF_S3";
                    fontFamily2 = "/TrialFonts/PelriNexITF_S3_Trial.ttf#CCodeITF_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "Industrial 2 of 5") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Industrial2of5;
                    fontFamily = "/FullFonts/PelriNexIND2of5_S3.ttf#CCodeIND2of5_S3";
                    fontFamily2 = "/TrialFonts/PelriNexIND2of5_S3_Trial.ttf#CCodeIND2of5_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "POSTNET") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.POSTNET;
                    fontFamily = "/FullFonts/PelriNexPostnet.ttf#CCodePostnet";
                    fontFamily2 = "/TrialFonts/PelriNexPostnet_Trial.ttf#CCodePostnet_Trial";
                    // POSTNET is drawn at a much smaller size than the 24 pt default.
                    fontSize = 9;
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "Modified Plessy") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.ModifiedPlessy;
                    fontFamily = "/FullFonts/PelriNexMSI_S3.ttf#CCodeMSI_S3";
                    fontFamily2 = "/TrialFonts/PelriNexMSI_S3_Trial.ttf#CCodeMSI_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "GS1 Databar 14") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.GS1Databar14;
                    fontFamily = "/FullFonts/PelriNexGS1D_S3.ttf#CCodeGS1D_S3";
                    fontFamily2 = "/TrialFonts/PelriNexGS1D_S3_Trial.ttf#CCodeGS1D_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "GS1 Databar Limited") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.GS1DatabarLimited;
                    fontFamily = "/FullFonts/PelriNexGS1D_S3.ttf#CCodeGS1D_S3";
                    fontFamily2 = "/TrialFonts/PelriNexGS1D_S3_Trial.ttf#CCodeGS1D_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "GS1 Databar Truncated") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.GS1DatabarTruncated;
                    fontFamily = "/FullFonts/PelriNexGS1DTR.ttf#CCodeGS1DTR";
                    fontFamily2 = "/TrialFonts/PelriNexGS1DTR_Trial.ttf#CCodeGS1DTR_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "GS1 Databar Stacked") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.GS1DatabarStacked;
                    fontFamily = "/FullFonts/PelriNexGS1DST.ttf#CCodeGS1DST";
                    fontFamily2 = "/TrialFonts/PelriNexGS1DST_Trial.ttf#CCodeGS1DST_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "GS1 Databar Stacked Omni") {
                    // Stacked Omni is drawn larger than the 24 pt default.
                    fontSize = 48;
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.GS1DatabarStackedOmni;
                    fontFamily = "/FullFonts/PelriNexGS1DSTO.ttf#CCodeGS1DSTO";
                    fontFamily2 = "/TrialFonts/PelriNexGS1DSTO_Trial.ttf#CCodeGS1DSTO_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "GS1 Databar Expanded") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.GS1DatabarExpanded;
                    fontFamily = "/FullFonts/PelriNexGS1D_S3.ttf#CCodeGS1D_S3";
                    fontFamily2 = "/TrialFonts/PelriNexGS1D_S3_Trial.ttf#CCodeGS1D_S3_Trial";
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                if (Symb == "GS1 Databar Expanded Stacked") {
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.GS1DatabarExpandedStacked;
                    fontFamily = "/FullFonts/PelriNexGS1DEST.ttf#CCodeGS1DEST";
                    fontFamily2 = "/TrialFonts/PelriNexGS1DEST_Trial.ttf#CCodeGS1DEST_Trial";
                    // The segments combo counts in pairs: index 0 gives (0 + 1) * 2 = 2 segments
                    // per row, and index 2 gives 6.
                    barcode.NumSegmentsPerRow = (Segments.SelectedIndex + 1) * 2;
                    barcode.encode();
                    m_Encoded = barcode.EncodedData;
                }
                // Trial swaps in the trial fonts. extfontFamily becomes an empty string when no
                // add-on was encoded, which does no harm because it is used only when an add-on
                // range exists.
                if (XSingleton.Instance.Edition == "Trial") {
                    fontFamily = fontFamily2;
                    extfontFamily = extSubFontFamily;
                }
                // The readable text is the main human text, followed by a space and the add-on's
                // human text when there is one.
                HumanReadableTextBox.Text = barcode.HumanText;
                if (extHumanText != "") {
                    HumanReadableTextBox.Text = HumanReadableTextBox.Text + " " + extHumanText;
                }
                SetupBarcodeDisplay(fontFamily, (float)fontSize);
                // Both handlers are detached while the combos are synced to the font and size
                // chosen here. Otherwise each SelectedIndex change would fire a handler that
                // re-renders, and the font handler would rebuild fontFamily from the list entry.
                OutputFontName.SelectionChanged -= OutputFontName_SelectionChanged_1;
                FontSizeCombo.SelectionChanged -= FontSizeCombo_SelectionChanged_1;

                // Everything after the first '#' is the face name. For example,
                // "/FullFonts/PelriNex128_S3.ttf#CCode128_S3" gives "CCode128_S3". In the Trial
                // edition the trial path gives a name ending in "_Trial", which matches the Trial
                // font list entries.
                int pos = fontFamily.IndexOf('#');
                string ff = fontFamily.Substring(pos + 1, fontFamily.Length - pos - 1);
                // The face is looked up by name. If the list has no matching entry, for example
                // because the family does not include that face, the selection falls back to index
                // 0 (Arial).
                int a = 0;
                for (int i = 0; i < OutputFontName.Items.Count; i++) {
                    if (OutputFontName.Items[i].ToString() == ff) {
                        a = i;
                    }
                }
                OutputFontName.SelectedIndex = a;
                // This is the inverse of the handler's index-plus-6 rule: 24 pt gives index 18,
                // and POSTNET's 9 pt gives index 3.
                FontSizeCombo.SelectedIndex = (int)fontSize - 6;
                // The handlers are reattached only after both combos are in their final state.
                OutputFontName.SelectionChanged += OutputFontName_SelectionChanged_1;
                FontSizeCombo.SelectionChanged += FontSizeCombo_SelectionChanged_1;
            } else {
                // Standard edition: the symbology is chosen by list index and the whole box gets
                // one font and size, with no per-range formatting and no combo syncing.
                fontSize = 32;
                if (Symbology.SelectedIndex == 0) {
                    if (asText.IsChecked.Value == false) {
                        fontFamily = "/Fonts/PelriNex39_S3.ttf#CCode39_S3";
                    }
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code39;
                } else if (Symbology.SelectedIndex == 1) {
                    if (asText.IsChecked.Value == false) {
                        fontFamily = "/Fonts/PelriNexIND2of5_S3.ttf#CCodeIND2of5_S3";
                    }
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Industrial2of5;
                } else if (Symbology.SelectedIndex == 2) {
                    if (asText.IsChecked.Value == false) {
                        fontFamily = "/Fonts/PelriNexPostnet.ttf#CCodePostnet";
                    }
                    barcode.BarcodeType = BarcodeFonts.BarcodeEnum.POSTNET;
                    // POSTNET uses 12 pt here instead of the 32 pt used for the other two.
                    fontSize = 12;
                }
                barcode.encode();
                m_Encoded = barcode.EncodedData;
                HumanReadableTextBox.Text = barcode.HumanText;
                // The encoded data is written as a single run, and the font and size are set on
                // the whole box instead of on a text range.
                OutputTextBox.Document.SetText(TextSetOptions.None, barcode.EncodedData);
                OutputTextBox.Document.Selection.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                OutputTextBox.FontFamily = new FontFamily(fontFamily);
                OutputTextBox.FontSize = fontSize;
            }
        }

        /// <summary>
        /// Builds the displayed text from the cached encode results: an optional EAN header line,
        /// then the main encoded run, then an optional space and add-on run. It then formats each
        /// range separately. ff and fs style the main run, while the header and add-on get their
        /// own fonts.
        /// </summary>
        void SetupBarcodeDisplay(string ff, float fs) {
            string OutString0 = "";
            string OutString1 = "";
            string OutString = "";

            // 106 is the default height. Stacked symbols, sizes above 28 pt and the S6/S7 faces
            // need the taller box.
            OutputTextBox.Height = 106;
            if (barcode.BarcodeType == BarcodeFonts.BarcodeEnum.GS1DatabarExpandedStacked ||
                barcode.BarcodeType == BarcodeFonts.BarcodeEnum.GS1DatabarStacked ||
                barcode.BarcodeType == BarcodeFonts.BarcodeEnum.GS1DatabarStackedOmni) {
                OutputTextBox.Height = 1000;
            }
            if (fs > 28) {
                OutputTextBox.Height = 1000;
            }
            if (ff.Contains("S6") || ff.Contains("S7")) {
                OutputTextBox.Height = 1000;
            }
            // The header is two spaces, the EAN text and a newline, and it is added only for EAN
            // 13 with a standard selected.
            if (barcode.BarcodeType == BarcodeFonts.BarcodeEnum.EAN13) {
                if (barcode.EANStandards != BarcodeFonts.EANStandardsEnum.None) {
                    OutString0 = "  " + m_eanText + "\n";
                    OutString = OutString0;
                }
            }
            OutString += m_Encoded;
            // The add-on follows the main run after one space, and only for the four main EAN/UPC
            // types.
            if (barcode.BarcodeType == BarcodeFonts.BarcodeEnum.EAN13 ||
                barcode.BarcodeType == BarcodeFonts.BarcodeEnum.EAN8 ||
                barcode.BarcodeType == BarcodeFonts.BarcodeEnum.UPCA ||
                barcode.BarcodeType == BarcodeFonts.BarcodeEnum.UPCE) {
                if (m_extEncoded != "") {
                    OutString1 = " " + m_extEncoded;
                    OutString += OutString1;
                }
            }
            // SetText replaces the box content; the centring then applies to the paragraphs of the
            // new text.
            OutputTextBox.Document.SetText(TextSetOptions.None, OutString);
            OutputTextBox.Document.Selection.ParagraphFormat.Alignment = ParagraphAlignment.Center;

            // The main run starts right after the header. For example, a 20-character header and
            // 15 encoded characters give the range 20 to 35, which receives the barcode face and
            // size.
            OutputTextBox.Document.Selection.SetRange(OutString0.Length, OutString0.Length + m_Encoded.Length);
            OutputTextBox.Document.Selection.CharacterFormat.Size = fs;
            OutputTextBox.Document.Selection.CharacterFormat.Name = ff;

            // Anything past the main run is the space plus the add-on. It gets the same size, in
            // Arial when the caller asked for Arial (the as-text mode) and in extfontFamily
            // otherwise.
            if (OutString.Length > OutString0.Length + barcode.EncodedData.Length) {
                OutputTextBox.Document.Selection.SetRange(OutString0.Length + barcode.EncodedData.Length, OutString.Length);
                OutputTextBox.Document.Selection.CharacterFormat.Size = fs;
                if (ff == "Arial") {
                    OutputTextBox.Document.Selection.CharacterFormat.Name = ff;
                } else {
                    OutputTextBox.Document.Selection.CharacterFormat.Name = extfontFamily;
                }
            }

            // OutString0 is either empty or at least three characters long (two spaces and a
            // newline), so this test is true exactly when a header was added. The header is drawn
            // as ordinary text in Times New Roman at 16 pt.
            if (OutString0.Length > 2) {
                OutputTextBox.Document.Selection.SetRange(0, OutString0.Length);
                OutputTextBox.Document.Selection.CharacterFormat.Name = "Times New Roman";
                OutputTextBox.Document.Selection.CharacterFormat.Size = 16;
            }
        }

        /// <summary>
        /// Dispatches on the clicked button's Name: "Encode", "Copy" or "Export". All three share
        /// one try/catch, so any exception ends in the error dialog below.
        /// </summary>
        async private void Action_Click(object sender, RoutedEventArgs e) {
            try {
                Button Btn = (Button)sender;
                if (Btn.Name == "Encode") {
                    EncodeBarcode(true);
                } else if (Btn.Name == "Copy") {
                    if (XSingleton.Instance.Edition == "Professional" || XSingleton.Instance.Edition == "Trial") {
                        string OutString1 = "";
                        string OutString = "";
                        if (barcode.BarcodeType == BarcodeFonts.BarcodeEnum.EAN13) {
                            if (barcode.EANStandards != BarcodeFonts.EANStandardsEnum.None) {
                                OutString = "  " + barcode.EANText + "\n";
                            }
                        }
                        OutString += barcode.EncodedData;
                        if (barcode.BarcodeType == BarcodeFonts.BarcodeEnum.EAN13 ||
                            barcode.BarcodeType == BarcodeFonts.BarcodeEnum.EAN8 ||
                            barcode.BarcodeType == BarcodeFonts.BarcodeEnum.UPCA ||
                            barcode.BarcodeType == BarcodeFonts.BarcodeEnum.UPCE) {
                            if (extbarcode.EncodedData != "") {
                                OutString1 = " " + extbarcode.EncodedData;
                                OutString += OutString1;
                            }
                        }
                        // This moves the box's live selection, which stays over the copied text
                        // afterwards.
                        ITextSelection selectionZero = OutputTextBox.Document.Selection;
                        selectionZero.StartPosition = 0;
                        selectionZero.EndPosition = OutString.Length;
                        OutputTextBox.Document.Selection.FormattedText.Copy();
                    } else {
                        // The standard edition shows a single run, so the selection covers just
                        // the encoded data.
                        ITextSelection selectionZero = OutputTextBox.Document.Selection;
                        selectionZero.StartPosition = 0;
                        selectionZero.EndPosition = barcode.EncodedData.Length;
                        OutputTextBox.Document.Selection.FormattedText.Copy();
                    }
                } else if (Btn.Name == "Export") {
                    // The folder picker needs at least one file type filter even though it returns
                    // a folder, and it opens in the Documents library.
                    FolderPicker folderPicker = new FolderPicker();
                    folderPicker.SuggestedStartLocation = PickerLocationId.DocumentsLibrary;
                    folderPicker.FileTypeFilter.Add(".xml");
                    // A desktop app's picker and dialog need their owner window's handle, which
                    // MainWindow leaves in XSingleton.
                    IntPtr hwnd = WinRT.Interop.WindowNative.GetWindowHandle(XSingleton.Instance.currentWindow);
                    WinRT.Interop.InitializeWithWindow.Initialize(folderPicker, hwnd);
                    Windows.Storage.StorageFolder folder = await folderPicker.PickSingleFolderAsync();
                    if (folder is not null) {
                        // The folder is stored in the future access list under one fixed token, so
                        // the app keeps permission to it. AddOrReplace overwrites the previous
                        // entry on each export instead of adding a new one.
                        StorageApplicationPermissions.FutureAccessList.AddOrReplace("PickedFolderToken", folder);
                        // The export action writes to the chosen folder. Success is recognised
                        // only when the returned object's exact type is XSuccess.
                        var nRetValue = await new Actions.ExportXMLActionAsync() {
                            ExportFolderName = folder
                        }.ExecuteAsync();
                        // A failed export is shown to the user as an error, like an exception.
                        if (nRetValue.GetType() == typeof(XSuccess)) {
                            var dialog = new MessageDialog(string.Format("Export completed successfully in {0} folder.", folder.Name), "Success");
                            dialog.Commands.Add(new UICommand("OK"));
                            // Like the picker, the dialog must be given its owner window before it
                            // is shown.
                            WinRT.Interop.InitializeWithWindow.Initialize(dialog, hwnd);
                            await dialog.ShowAsync();
                        } else {
                            // The thrown exception is caught below, so a failed export ends in the
                            // same error dialog as other failures.
                            throw new Exception(string.Format("Export to the {0} folder failed.", folder.Name));
                        }
                    }
                    folder = null;
                }
            } catch (Exception ex) {
                // Any exception from encoding, copying or exporting is shown to the user.
                var dialog = new MessageDialog(ex.Message, "Error");
                dialog.Commands.Add(new UICommand("OK"));
                // The error dialog also needs the owner window's handle before ShowAsync.
                WinRT.Interop.InitializeWithWindow.Initialize(dialog, WinRT.Interop.WindowNative.GetWindowHandle(XSingleton.Instance.currentWindow));
                await dialog.ShowAsync();
            }
        }
        /// <summary>
        /// Encoded strings from the last EncodeBarcode run, kept so that SetupBarcodeDisplay can
        /// re-render at another font or size without encoding again. m_eanText is the EAN header
        /// text, and m_extEncoded is the add-on run, or empty when there is none.
        /// </summary>
        string m_Encoded = "";
        string m_eanText = "";
        string m_extEncoded = "";

        /// <summary>
        /// Switches the display between plain text and the barcode font. In Professional and Trial,
        /// passing "Arial" makes SetupBarcodeDisplay put both the main and add-on runs in Arial,
        /// while the EAN header keeps Times New Roman. Unchecking re-renders with the stored
        /// fontFamily and fontSize.
        /// </summary>
        private void asText_Checked(object sender, Microsoft.UI.Xaml.RoutedEventArgs e) {
            if (barcode == null || barcode.EncodedData == null) { return; }
            if (XSingleton.Instance.Edition == "Professional" || XSingleton.Instance.Edition == "Trial") {
                if (asText.IsChecked.Value == true) {
                    SetupBarcodeDisplay("Arial", (float)fontSize);
                } else {
                    SetupBarcodeDisplay(fontFamily, (float)fontSize);
                }
            } else {
                // The standard edition restyles the whole box, because it has only one run and no
                // header or add-on.
                if (asText.IsChecked.Value == true) {
                    OutputTextBox.Document.SetText(TextSetOptions.None, barcode.EncodedData);
                    OutputTextBox.Document.Selection.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                    OutputTextBox.FontFamily = new FontFamily("Arial");
                } else {
                    OutputTextBox.Document.SetText(TextSetOptions.None, barcode.EncodedData);
                    OutputTextBox.Document.Selection.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                    OutputTextBox.FontFamily = new FontFamily(fontFamily);
                }
            }
        }

        private void BearerBar_SelectionChanged_1(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e) {

        }

        private void ISBN_SelectionChanged_1(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e) {

        }
    }
}
