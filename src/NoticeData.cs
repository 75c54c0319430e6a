using System;

/// <summary>
/// A saved notice.
/// </summary>
[Serializable]
public class NoticeData {
}
