// Stand-in for the maker's calibration certificate component (a PDF certificate made from a
// Diver's calibration data). The certificate layout and the calibration data format belong to
// the maker, so no certificate can be made here: CreateCalibrationCertificate returns false.
using System;

namespace Draretor.CalibrationCertificate
{
    public class CalibrationCertificate : IDisposable
    {
        public CalibrationCertificate GetInstance()
        {
            return this;
        }

        public byte[] CalibrationData { get; set; }

        public int LoggerProductId { get; set; }

        public bool PrintSignatures { get; set; }

        public string DataFilename { get; set; }

        public string PdfFilename { get; set; }

        public bool CreateCalibrationCertificate()
        {
            return false;
        }

        public void SaveCalibrationCertificate2Pdf()
        {
            throw new InvalidOperationException("No calibration certificate was created.");
        }

        public void Dispose()
        {
            CalibrationData = null;
        }
    }
}
