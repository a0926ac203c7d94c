/*
 * Holds one timestamped value together with its delete, resample and QA/QC flags, two comment
 * strings, a serial number and a correction factor. The constructors differ only in which of these
 * fields they take, and any that is not passed is set to an empty string, false or 0. The copy
 * constructor and CopyValueFrom both copy all nine fields, the first into a new record and the
 * second into an existing one. LoggerParameter's copy constructor relies on the copy constructor
 * to duplicate each record of its collection.
 */
using System;

namespace DiverOffice.BL
{
  /// <summary>
  /// A single timestamped value with its edit flags, comments and serial number. Constructors that
  /// are not given a correction factor set it to 0.
  /// </summary>
  public class LoggerRecord
  {
    DateTime m_dateTime;
    double m_currentValue;
    string m_serialNumber;
    bool m_isDeleted;
    bool m_isResampled;
    bool m_isQAQCd;
    string m_comments;
    /// <summary>
    /// Only stored and returned. Nothing in this class applies it to m_currentValue, so
    /// CurrentValue always returns the value as it was set.
    /// </summary>
    double m_correctionFactor;
    string m_commentsForApprove;

    public LoggerRecord()
    {
      // The default record is stamped with the local time at which it was created.
      m_dateTime = DateTime.Now;
      m_currentValue = 0;
      m_isDeleted = false;
      m_isResampled = false;
      m_isQAQCd = false;
      m_comments = "";
      m_serialNumber = "";
      m_correctionFactor = 0;
      m_commentsForApprove = "";
    }

    /// <summary>
    /// The serial number starts as an empty string here, not null, so callers can compare it
    /// without a null check.
    /// </summary>
    public LoggerRecord(DateTime dateTime, double recordValue)
    {
      m_dateTime = dateTime;
      m_currentValue = recordValue;
      m_isDeleted = false;
      m_isResampled = false;
      m_isQAQCd = false;
      m_comments = "";
      m_serialNumber = "";
      m_correctionFactor = 0;
      m_commentsForApprove = "";
    }

    /// <summary>
    /// The serial number is kept exactly as passed, so a null argument leaves SerialNumber null.
    /// </summary>
    public LoggerRecord(DateTime dateTime, double recordValue, string serialNumber)
    {
      m_dateTime = dateTime;
      m_currentValue = recordValue;
      m_correctionFactor = 0;
      m_isDeleted = false;
      m_isResampled = false;
      m_isQAQCd = false;
      m_comments = "";
      m_serialNumber = serialNumber;
      m_commentsForApprove = "";
    }

    public LoggerRecord(DateTime dateTime, double recordValue, double correctionFactor, string serialNumber)
    {
      m_dateTime = dateTime;
      m_currentValue = recordValue;
      m_correctionFactor = correctionFactor;
      m_isDeleted = false;
      m_isResampled = false;
      m_isQAQCd = false;
      m_comments = "";
      m_serialNumber = serialNumber;
      m_commentsForApprove = "";
    }

    /// <summary>
    /// Comments and commentsForApprove are stored as passed, with no substitution of "" for null,
    /// unlike the shorter constructors.
    /// </summary>
    public LoggerRecord(DateTime dateTime, double recordValue, string serialNumber, bool isDeleted, bool isResampled, bool isQAQCd, string comments, string commentsForApprove)
    {
      m_dateTime = dateTime;
      m_currentValue = recordValue;
      m_correctionFactor = 0;
      m_serialNumber = serialNumber;
      m_isDeleted = isDeleted;
      m_isResampled = isResampled;
      m_isQAQCd = isQAQCd;
      m_comments = comments;
      m_commentsForApprove = commentsForApprove;
    }

    /// <summary>
    /// The only constructor that sets every field from its arguments, so a record restored through
    /// it matches the source in all nine values.
    /// </summary>
    public LoggerRecord(DateTime dateTime, double recordValue, double correctionFactor, string serialNumber, bool isDeleted, bool isResampled, bool isQAQCd, string comments, string commentsForApprove)
    {
      m_dateTime = dateTime;
      m_currentValue = recordValue;
      m_correctionFactor = correctionFactor;
      m_serialNumber = serialNumber;
      m_isDeleted = isDeleted;
      m_isResampled = isResampled;
      m_isQAQCd = isQAQCd;
      m_comments = comments;
      m_commentsForApprove = commentsForApprove;
    }

    public LoggerRecord(LoggerRecord loggerRecord)
    {
      // A null source leaves the default field values, so the strings stay null instead of "".
      if (loggerRecord == null)
        return;
      m_dateTime = loggerRecord.DateTime;
      m_currentValue = loggerRecord.CurrentValue;
      m_serialNumber = loggerRecord.SerialNumber;
      m_isDeleted = loggerRecord.Deleted;
      m_isResampled = loggerRecord.Resampled;
      // The private field is read directly. It holds the same value that the QAQCd property
      // returns.
      m_isQAQCd = loggerRecord.m_isQAQCd;
      m_comments = loggerRecord.Comments;
      m_correctionFactor = loggerRecord.CorrectionFactor;
      m_commentsForApprove = loggerRecord.CommentsForApprove;
    }

    /// <summary>
    /// Unlike the copy constructor, this keeps the target object itself, so any collection or
    /// caller holding this record sees the copied values at once.
    /// </summary>
    public bool CopyValueFrom(LoggerRecord loggerRecord)
    {
      // Returns false and changes nothing when the source is null. Otherwise every field is
      // overwritten, including the timestamp.
      if (loggerRecord == null)
        return false;
      m_dateTime = loggerRecord.DateTime;
      m_currentValue = loggerRecord.CurrentValue;
      m_serialNumber = loggerRecord.SerialNumber;
      m_isDeleted = loggerRecord.Deleted;
      m_isResampled = loggerRecord.Resampled;
      m_isQAQCd = loggerRecord.m_isQAQCd;
      m_comments = loggerRecord.Comments;
      m_correctionFactor = loggerRecord.CorrectionFactor;
      m_commentsForApprove = loggerRecord.CommentsForApprove;
      return true;
    }

    /// <summary>
    /// Any double is stored as given, and the setter leaves the flags, comments and correction
    /// factor unchanged.
    /// </summary>
    public double CurrentValue
    {
      set { m_currentValue = value; }
      get { return m_currentValue; }
    }
    public DateTime DateTime
    {
      set { m_dateTime = value; }
      get { return m_dateTime; }
    }
    public string SerialNumber
    {
      set { m_serialNumber = value; }
      get { return m_serialNumber; }
    }
    public bool Deleted
    {
      set { m_isDeleted = value; }
      get { return m_isDeleted; }
    }

    public bool Resampled
    {
      set { m_isResampled = value; }
      get { return m_isResampled; }
    }

    public bool QAQCd
    {
      set { m_isQAQCd = value; }
      get { return m_isQAQCd; }
    }

    public string Comments
    {
      set { m_comments = value; }
      get { return m_comments; }
    }

    public double CorrectionFactor
    {
      set { m_correctionFactor = value; }
      get { return m_correctionFactor; }
    }

    public string CommentsForApprove
    {
      set { m_commentsForApprove = value; }
      get { return m_commentsForApprove; }
    }
  }
}
