/*
 * Maps a PDF conversion choice to the file extensions it accepts and runs conversions through
 * WPdfConvertor. ConvertToPdf translates PDFConversionType into the converter's own enum and
 * checks the source extension against GetSupportedFileTypes. It then picks an output path and
 * calls Conv2Pdf, turning any error text the converter reports into an exception.
 * _IsPdfConvertable applies the same extension check without converting, and each _IsInstalled
 * method asks a fresh WPdfConvertor about one backend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


using Syneza.SecurePack.PdfConversion;
using SecurePack;

namespace SecurePackLibrary
{
	public class ConversionToPdfLogic
	{
		/// <summary>
		/// Builds a new list on every call, so callers may change it freely. Entries are lower-case
		/// with a leading dot, the form Path.GetExtension gives after ToLower. A conversion type
		/// not handled by the switch yields an empty list, which makes every file unsupported.
		/// </summary>
		public static List<string> GetSupportedFileTypes(PDFConversionType conversionType)
		{
			List<string> supportedExtensions = new List<string>();

			switch (conversionType)
			{
				case PDFConversionType.PDFCreator:
					{
						supportedExtensions.Add(".docx");
						supportedExtensions.Add(".doc");
						supportedExtensions.Add(".rtf");
						supportedExtensions.Add(".xls");
						supportedExtensions.Add(".xlsx");
						supportedExtensions.Add(".jpg");
						supportedExtensions.Add(".jpeg");
						supportedExtensions.Add(".tif");
						supportedExtensions.Add(".tiff");
						supportedExtensions.Add(".bmp");
						supportedExtensions.Add(".png");
						supportedExtensions.Add(".gif");
						supportedExtensions.Add(".txt");
						supportedExtensions.Add(".htm");
						supportedExtensions.Add(".html");
						break;
					}
				case PDFConversionType.MSOffice2007:
					{
						supportedExtensions.Add(".docx");
						supportedExtensions.Add(".doc");
						supportedExtensions.Add(".htm");
						supportedExtensions.Add(".html");
						supportedExtensions.Add(".rtf");
						supportedExtensions.Add(".txt");
						supportedExtensions.Add(".mht");
						supportedExtensions.Add(".xls");
						supportedExtensions.Add(".xlsx");
						supportedExtensions.Add(".xlsm");
						supportedExtensions.Add(".xlsb");
						supportedExtensions.Add(".csv");
						supportedExtensions.Add(".xla");
						supportedExtensions.Add(".bmp");
						supportedExtensions.Add(".gif");
						supportedExtensions.Add(".jpg");
						supportedExtensions.Add(".jpeg");
						supportedExtensions.Add(".png");
						break;
					}
				case PDFConversionType.OpenOffice:
					{
						supportedExtensions.Add(".docx");
						supportedExtensions.Add(".doc");
						supportedExtensions.Add(".rtf");
						supportedExtensions.Add(".odt");
						supportedExtensions.Add(".sxw");
						supportedExtensions.Add(".sdw");
						supportedExtensions.Add(".vor");
						supportedExtensions.Add(".html");
						supportedExtensions.Add(".txt");
						supportedExtensions.Add(".jpg");
						supportedExtensions.Add(".jpeg");
						supportedExtensions.Add(".tif");
						supportedExtensions.Add(".bmp");
						supportedExtensions.Add(".png");
						supportedExtensions.Add(".gif");
						supportedExtensions.Add(".xls");
						supportedExtensions.Add(".ods");
						supportedExtensions.Add(".ots");
						supportedExtensions.Add(".sxc");
						supportedExtensions.Add(".stc");
						supportedExtensions.Add(".xlt");
						supportedExtensions.Add(".odp");
						supportedExtensions.Add(".otp");
						supportedExtensions.Add(".sxi");
						supportedExtensions.Add(".sti");
						supportedExtensions.Add(".ppt");
						supportedExtensions.Add(".odg");
						supportedExtensions.Add(".otg");
						supportedExtensions.Add(".sxd");
						supportedExtensions.Add(".std");
						supportedExtensions.Add(".sda");
						break;
					}
			}

			return supportedExtensions;
		}
		/// <summary>
		/// Overload that lets the output path be derived from the source name.
		/// </summary>
		public static string ConvertToPdf(PDFConversionType conversionType, string originalFilename)
		{
			return ConvertToPdf(conversionType, originalFilename, null);
		}
		/// <summary>
		/// Every failure inside is rethrown wrapped in one outer exception whose InnerException
		/// holds the specific cause. This covers an unknown conversion type, an unsupported
		/// extension and error text from the converter.
		/// </summary>
		public static string ConvertToPdf(PDFConversionType conversionType, string originalFilename, string destionationFilename)
		{
			WPdfConvertor objPCreator = new WPdfConvertor();

			try
			{
				WPdfConvertor.TypPdfKonverze typPdfKonverze;

				switch (conversionType)
				{
					case PDFConversionType.PDFCreator:
						{
							typPdfKonverze = WPdfConvertor.TypPdfKonverze.PDFCreatorPrinter;
							break;
						}
					case PDFConversionType.MSOffice2007:
						{
							typPdfKonverze = WPdfConvertor.TypPdfKonverze.Office2007AddIn;
							break;
						}
					case PDFConversionType.OpenOffice:
						{
							typPdfKonverze = WPdfConvertor.TypPdfKonverze.OpenOffice;
							break;
						}
					default:
						{
							throw new Exception("Unknown PDF conversion type!");
						}
				}

				string errStr = string.Empty;

				string extension = Path.GetExtension(originalFilename);


				// Only the source side is lowered, so "Report.DOCX" becomes ".docx" and is
				// accepted by every conversion type.
				if (!GetSupportedFileTypes(conversionType).Contains(extension.ToLower()))
				{
					throw new Exception("Nepodpodporovaný typ souboru pro daný PDF konvertor!");
				}

				// With no destination given, the PDF goes beside the source with its extension
				// swapped, e.g. C:\in\report.docx becomes C:\in\report.pdf.
				string destinationFilename = !string.IsNullOrEmpty(destionationFilename) ? destionationFilename :
					originalFilename.Replace(extension, ".pdf");

				objPCreator.Conv2Pdf(originalFilename, destinationFilename, typPdfKonverze, string.Empty, out errStr);

				// Conv2Pdf reports failure through errStr rather than by throwing, so any
				// non-blank text counts as an error.
				if (errStr.Trim() != string.Empty)
				{
					throw new Exception(errStr);
				}

				return destinationFilename;
			}
			catch (Exception ex)
			{
				throw new Exception("Konverze se nezdařila!", ex);
			}
		}
		public static bool _IsInstalledPDFCreator()
		{
			WPdfConvertor objPCreator = new WPdfConvertor();
			return objPCreator.IsInstalledPDFCreator();
		}
		public static bool _IsInstalledWordAndExcel()
		{
			WPdfConvertor objPCreator = new WPdfConvertor();
			return objPCreator.IsInstalledOfficeAddin();
		}
		public static bool _IsInstalledOpenOffice()
		{
			WPdfConvertor objPCreator = new WPdfConvertor();
			return objPCreator.IsInstalledOpenOffice();
		}
		/// <summary>
		/// Returns false instead of throwing when the extension cannot be read; for example, a null
		/// filename makes GetExtension return null and ToLower throw. A name with no extension
		/// gives an empty string, which no list contains.
		/// </summary>
		public static bool _IsPdfConvertable(PDFConversionType conversionType, string filename)
		{
			bool endValue;
			string ext;

			try
			{
				ext = Path.GetExtension(filename).ToLower();
			}
			catch
			{
				return false;
			}

			List<string> extensions = ConversionToPdfLogic.GetSupportedFileTypes(conversionType);

			endValue = extensions.Contains(ext);

			return endValue;
		}
	}
}
