/*
 * Copies bundled barcode font files, and sometimes a spreadsheet, from the app's install folder
 * into a folder the user has chosen. doExecute picks the path by the singleton's Edition.
 * Professional and Trial go through exportFontFiles, which chooses a source folder by edition and
 * family and a folder layout by ExportType. Any other edition gets a fixed set of three fonts plus
 * the spreadsheet. ExportFolderName must be set before execution, and every copy runs inside a
 * try, so an exception becomes an XFailed result while anything already written stays in place.
 */
using Microsoft.UI;
using Net.PelriNex.BarcodeSoftware.Actions;
using Net.PelriNex.BarcodeSoftware.Util;
using Net.PelriNex.BarcodeSoftware.Value;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Storage;

namespace Net.PelriNex.Actions;

public class ExportXMLActionAsync : BaseActionAsync
{
  public ExportXMLActionAsync()
  {
  }

  /// <summary>
  /// Destination root for every export; it stays null until set, in which case the first
  /// CreateFolderAsync throws and the export returns XFailed.
  /// </summary>
  public StorageFolder ExportFolderName { get; set; }

  /// <summary>
  /// Resolves the source folder under the install location from Edition and Family, then copies its
  /// files in the layout ExportType selects; it returns XSuccess even when ExportType matches none
  /// of the four known values, in which case nothing is copied.
  /// </summary>
  private async Task<ValueObject> exportFontFiles()
  {
    try
    {
      StorageFolder installed_location = Package.Current.InstalledLocation;
      if (BarcodeSoftware.Util.XSingleton.Instance.Edition == "Professional")
      {
        // FullFonts is the fallback when Family matches none of the five names; the comparisons
        // are ordinal and case-sensitive, so a Family of "code39" or null still exports FullFonts.
        string folder_name = "FullFonts";
        if (BarcodeSoftware.Util.XSingleton.Instance.Family == "Code39")
        {
          folder_name = "Code39";
        }
        else if (BarcodeSoftware.Util.XSingleton.Instance.Family == "Code128")
        {
          folder_name = "Code128";
        }
        else if (BarcodeSoftware.Util.XSingleton.Instance.Family == "I2of5")
        {
          folder_name = "I2of5";
        }
        else if (BarcodeSoftware.Util.XSingleton.Instance.Family == "UPCEAN")
        {
          folder_name = "UPCEAN";
        }
        else if (BarcodeSoftware.Util.XSingleton.Instance.Family == "GS1Databar14")
        {
          folder_name = "GS1Databar14";
        }
        // Only the selected folder is looked up here; if it is absent from the package,
        // GetFolderAsync throws and the catch returns XFailed.
        installed_location = await installed_location.GetFolderAsync(folder_name);
      }
      else if (BarcodeSoftware.Util.XSingleton.Instance.Edition == "Trial")
      {
        installed_location = await installed_location.GetFolderAsync("TrialFonts");
      }
      else
      {
        // For any other edition the fonts-plus-spreadsheet export is done right here and the
        // method returns early, so ExportType is not consulted.
        installed_location = await installed_location.GetFolderAsync("Fonts");
        // The export is wrapped in a uniquely named "PelriNex" folder so that an earlier export in
        // the same target is left untouched.
        StorageFolder export_folder = await ExportFolderName.CreateFolderAsync("PelriNex", CreationCollisionOption.GenerateUniqueName);
        StorageFolder spreadsheet_folder = await export_folder.CreateFolderAsync("Spreadsheet", CreationCollisionOption.OpenIfExists);
        StorageFolder font_folder = await export_folder.CreateFolderAsync("Fonts", CreationCollisionOption.OpenIfExists);
        // Only files directly in the folder are listed; subfolders are not copied.
        var filelist = await installed_location.GetFilesAsync();
        foreach (var file in filelist)
        {
          await file.CopyAsync(font_folder, file.Name, NameCollisionOption.ReplaceExisting);
        }
        await (await GetPackagedFile("Assets", "Barcode.xlsm")).CopyAsync(spreadsheet_folder, "Barcode.xlsm", NameCollisionOption.ReplaceExisting);
        return new XSuccess();
      }
      // From here on, installed_location is the edition-specific source folder chosen above.
      if (BarcodeSoftware.Util.XSingleton.Instance.ExportType == "TrueType")
      {
        // GenerateUniqueName gives each export a fresh folder when one named Fonts already exists,
        // so earlier exports are not overwritten.
        StorageFolder data_folder = await ExportFolderName.CreateFolderAsync("Fonts", CreationCollisionOption.GenerateUniqueName);
        {
          // TrueType fonts come from the top level of the source folder, unlike the other types,
          // which read a subfolder named after the type.
          var filelist = await installed_location.GetFilesAsync();
          foreach (var file_ in filelist)
          {
            await file_.CopyAsync(data_folder, file_.Name, NameCollisionOption.ReplaceExisting);
          }
        }
      }
      else if (BarcodeSoftware.Util.XSingleton.Instance.ExportType == "OpenType")
      {
        // As with TrueType, a new folder is made per run instead of merging into an existing
        // OpenType folder.
        StorageFolder data_folder = await ExportFolderName.CreateFolderAsync("OpenType", CreationCollisionOption.GenerateUniqueName);
        StorageFolder install_folder = await installed_location.GetFolderAsync("OpenType");
        var filelist = await install_folder.GetFilesAsync();
        foreach (var file_ in filelist)
        {
          await file_.CopyAsync(data_folder, file_.Name, NameCollisionOption.ReplaceExisting);
        }
      }
      else if (BarcodeSoftware.Util.XSingleton.Instance.ExportType == "WOFF")
      {
        // OpenIfExists reuses an existing WOFF tree, so a repeat export merges into it and
        // ReplaceExisting overwrites same-named files.
        StorageFolder data_folder_ = await ExportFolderName.CreateFolderAsync("WOFF", CreationCollisionOption.OpenIfExists);
        StorageFolder data_folder1_ = await data_folder_.CreateFolderAsync("WOFF", CreationCollisionOption.OpenIfExists);
        StorageFolder data_folder2_ = await data_folder_.CreateFolderAsync("WOFF2", CreationCollisionOption.OpenIfExists);
        // WebSample sits under WOFF2, matching the installed layout read below.
        StorageFolder data_folder3_ = await data_folder2_.CreateFolderAsync("WebSample", CreationCollisionOption.OpenIfExists);
        StorageFolder data_folder3_js = await data_folder3_.CreateFolderAsync("js", CreationCollisionOption.OpenIfExists);
        StorageFolder data_folder3_font = await data_folder3_.CreateFolderAsync("fonts", CreationCollisionOption.OpenIfExists);

        {
          // The source tree mirrors the destination: WOFF/WOFF, WOFF/WOFF2 and WOFF2/WebSample
          // with its js and fonts subfolders; a missing one throws and yields XFailed, possibly
          // after some files were already copied.
          StorageFolder install_folder = await installed_location.GetFolderAsync("WOFF");
          StorageFolder install_folder2 = await install_folder.GetFolderAsync("WOFF");
          StorageFolder install_folder3 = await install_folder.GetFolderAsync("WOFF2");

          var filelist2 = await install_folder2.GetFilesAsync();
          {
            foreach (var file_ in filelist2)
            {
              await file_.CopyAsync(data_folder1_, file_.Name, NameCollisionOption.ReplaceExisting);
            }
          }
          var filelist3 = await install_folder3.GetFilesAsync();
          {
            foreach (var file_ in filelist3)
            {
              await file_.CopyAsync(data_folder2_, file_.Name, NameCollisionOption.ReplaceExisting);
            }
          }

          StorageFolder install_folder4 = await install_folder3.GetFolderAsync("WebSample");
          StorageFolder install_folder5 = await install_folder4.GetFolderAsync("js");
          StorageFolder install_folder6 = await install_folder4.GetFolderAsync("fonts");

          // Files at WebSample's top level go to the WebSample folder, while its js and fonts
          // children go to their matching destination folders.
          var filelist4 = await install_folder4.GetFilesAsync();
          {
            foreach (var file_ in filelist4)
            {
              await file_.CopyAsync(data_folder3_, file_.Name, NameCollisionOption.ReplaceExisting);
            }
          }

          var filelist5 = await install_folder5.GetFilesAsync();
          {
            foreach (var file_ in filelist5)
            {
              await file_.CopyAsync(data_folder3_js, file_.Name, NameCollisionOption.ReplaceExisting);
            }
          }

          var filelist6 = await install_folder6.GetFilesAsync();
          {
            foreach (var file_ in filelist6)
            {
              await file_.CopyAsync(data_folder3_font, file_.Name, NameCollisionOption.ReplaceExisting);
            }
          }
        }
      }
      else if (BarcodeSoftware.Util.XSingleton.Instance.ExportType == "PostScript")
      {
        // As with WOFF, the PostScript tree is reused on repeat exports rather than renamed.
        StorageFolder data_folder_ = await ExportFolderName.CreateFolderAsync("PostScript", CreationCollisionOption.OpenIfExists);
        StorageFolder data_folder2_ = await data_folder_.CreateFolderAsync("PFA", CreationCollisionOption.OpenIfExists);
        StorageFolder data_folder3_ = await data_folder_.CreateFolderAsync("PFB", CreationCollisionOption.OpenIfExists);

        {
          // PFA files are copied first and PFB files second, each into its own subfolder.
          StorageFolder install_folder = await installed_location.GetFolderAsync("PostScript");
          StorageFolder install_folder2 = await install_folder.GetFolderAsync("PFA");
          StorageFolder install_folder3 = await install_folder.GetFolderAsync("PFB");
          var filelist2 = await install_folder2.GetFilesAsync();
          {
            foreach (var file_ in filelist2)
            {
              await file_.CopyAsync(data_folder2_, file_.Name, NameCollisionOption.ReplaceExisting);
            }
          }
          var filelist3 = await install_folder3.GetFilesAsync();
          {
            foreach (var file_ in filelist3)
            {
              await file_.CopyAsync(data_folder3_, file_.Name, NameCollisionOption.ReplaceExisting);
            }
          }
        }

      }

    }
    catch (Exception exp)
    {
      // Any failure, including a null ExportFolderName or a missing packaged folder, collapses to
      // XFailed, and the exception detail is not passed on.
      return new XFailed();
    }
    // Reached after any ExportType branch completes, or when ExportType matched none of them.
    return new XSuccess();
  }

  /// <summary>
  /// Professional and Trial both delegate to exportFontFiles; every other Edition value, including
  /// null, takes the fixed export below.
  /// </summary>
  protected override async Task<ValueObject> doExecute()
  {
    if (BarcodeSoftware.Util.XSingleton.Instance.Edition == "Professional")
    {
      return await exportFontFiles();
    }
    if (BarcodeSoftware.Util.XSingleton.Instance.Edition == "Trial")
    {
      return await exportFontFiles();
    }
    try
    {
      // A fresh PelriNex folder per run keeps earlier exports intact; Fonts and Spreadsheet inside
      // it are therefore new, so OpenIfExists simply creates them.
      StorageFolder export_folder = await ExportFolderName.CreateFolderAsync("PelriNex", CreationCollisionOption.GenerateUniqueName);

      StorageFolder font_folder = await export_folder.CreateFolderAsync("Fonts", CreationCollisionOption.OpenIfExists);
      StorageFolder spreadsheet_folder = await export_folder.CreateFolderAsync("Spreadsheet", CreationCollisionOption.OpenIfExists);

      // The four copies run in sequence; if one file is missing from the package, the earlier ones
      // remain in the export folder and XFailed is returned.
      await (await GetPackagedFile("Fonts", "PelriNex39_S3.ttf")).CopyAsync(font_folder, "PelriNex39_S3.ttf", NameCollisionOption.ReplaceExisting);
      await (await GetPackagedFile("Fonts", "PelriNexIND2of5_S3.ttf")).CopyAsync(font_folder, "PelriNexIND2of5_S3.ttf", NameCollisionOption.ReplaceExisting);
      await (await GetPackagedFile("Fonts", "PelriNexPostnet.ttf")).CopyAsync(font_folder, "PelriNexPostnet.ttf", NameCollisionOption.ReplaceExisting);
      await (await GetPackagedFile("Assets", "Barcode.xlsm")).CopyAsync(spreadsheet_folder, "Barcode.xlsm", NameCollisionOption.ReplaceExisting);
    }
    catch (Exception exp)
    {
      return new XFailed();
    }
    return new XSuccess();
  }  

  /// <summary>
  /// Reads a file from the app's local data folder, from the folderName subfolder when given or
  /// from the root when folderName is null; a missing folder or file surfaces as an exception from
  /// the storage call.
  /// </summary>
  protected async Task<StorageFile> GetLocalFile(string folderName, string fileName)
  {
    var folder = Windows.Storage.ApplicationData.Current.LocalFolder;
    if (folderName != null)
    {
      var subfolder = await folder.GetFolderAsync(folderName);
      return await subfolder.GetFileAsync(fileName);
    }
    else
    {
      return await folder.GetFileAsync(fileName);
    }
  }

  /// <summary>
  /// Same lookup against the read-only install location; exportFontFiles and doExecute use it for
  /// the spreadsheet and the fixed fonts, so their try blocks catch its failures.
  /// </summary>
  protected async Task<StorageFile> GetPackagedFile(string folderName, string fileName)
  {
    var folder = Windows.ApplicationModel.Package.Current.InstalledLocation;
    if (folderName != null)
    {
      var subfolder = await folder.GetFolderAsync(folderName);
      return await subfolder.GetFileAsync(fileName);
    }
    else
    {
      return await folder.GetFileAsync(fileName);
    }
  }

}
