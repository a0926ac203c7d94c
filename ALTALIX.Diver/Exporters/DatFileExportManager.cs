/*
 * Finds every class in the assembly that defines IDatFileExporter, creates one instance of each
 * through its parameterless constructor, and keys them by upper-cased FormatName. Export then
 * sends a file to the matching exporter, except that "DAT" returns the file's own stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using log4net;

using ALTALIX.Diver.DataFormats;
using ALTALIX.Diver.Interfaces;

namespace ALTALIX.Diver.Exporters {
	public class DatFileExportManager {
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private Dictionary<String, IDatFileExporter> loadedExporters;

		public DatFileExportManager() {
			this.Load();
		}

		private void Load() {
			Type interfaceType = typeof(IDatFileExporter);

			List<Type> availableExporters = Assembly.GetAssembly(interfaceType).GetTypes().Where(type => interfaceType.IsAssignableFrom(type) && type.IsClass).ToList();
		
			if (this.loadedExporters == null) {
				this.loadedExporters = new Dictionary<string, IDatFileExporter>();
			}

			IDatFileExporter exporter;
			String formatName;

			foreach (Type type in availableExporters) {
				try {
					// Abstract classes, or classes without a parameterless constructor, throw here
					// and are only logged, so they are skipped.
					exporter = (IDatFileExporter)Activator.CreateInstance(type);

					formatName = exporter.FormatName.ToUpper();

					// When two exporters share a name, the first type returned by GetTypes wins.
					if (this.loadedExporters.ContainsKey(formatName)) {
						log.Warn(String.Format("The format {0} is already registered and therefor ignored", formatName));
					} else {
						this.loadedExporters.Add(formatName, exporter);
					}

				} catch(Exception ex) {
					log.Error(String.Format("An error occured during the loading of export type {0}", type.Name), ex);
				}
			}
		}

		public Stream Export(DatFile file, String format) {
            format = format.ToUpper();

			// This check runs before the lookup, so an exporter named DAT is never used.
			if (format == "DAT") {
				return file.GetStream();
			}

			if (!this.loadedExporters.ContainsKey(format)) {
				throw new NotSupportedException(String.Format("The format {0} is not supported", format));
			}

			return this.loadedExporters[format].Export(file);
		}
	}
}
