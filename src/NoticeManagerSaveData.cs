/*
 * Save state for the notice manager: its list of notices.
 */
using System.Collections.Generic;

public class NoticeManagerSaveData {

  public List<NoticeData> noticeList;

}
