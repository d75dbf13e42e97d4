/*
 * Queues commands for listeners as named values under the registry "Cmd" key and hands them back
 * one at a time. Each command class builds a text of a five-character tag, a pipe and sometimes a
 * listener name. It encodes that text with EventUtil.GetHexForStorage and stores it under a fresh
 * CommandID. Next takes the entry with the lowest name, deletes it, decodes it and maps the tag
 * back to a new command object, so Post and Next together form a first-in, first-out queue. Clear
 * empties the queue, and errors in Post, Next and Clear are logged rather than thrown.
 */
using System;
using Microsoft.Win32;
using Alravio.Util;
using Alravio.Listener;
using Alravio.Debug;

namespace Alravio {
  internal class Command {

    #region Interface and Base Class

    public interface ICommand {
      void Post();
    }

    public abstract class BaseCommand {

      /// <summary>
      /// Each read yields a new value: the current UTC time plus a new GUID. Two commands posted
      /// within the same tick still get distinct registry value names, but their order is then set
      /// by the GUID text.
      /// </summary>
      public string CommandID {
        get {
          DateTime now = DateTime.Now.ToUniversalTime();

          // Builds a UTC stamp such as "2024.03.07.17.05.09.0420000" for 17:05:09.042, so that
          // stamps sort in time order.
          string rightNow = now.Year.ToString() + "." +
                            now.Month.ToString("00") + "." +
                            now.Day.ToString("00") + "." +
                            now.Hour.ToString("00") + "." +
                            now.Minute.ToString("00") + "." +
                            now.Second.ToString("00") + "." +
                            (now.Ticks % TimeSpan.TicksPerSecond).ToString("0000000");

          string guid = Guid.NewGuid().ToString();

          return rightNow + "." + guid;

        }
      }

    }

    #endregion

    private const string ERR_CM001 = "CM001 - ERROR - Error while retrieving next command: ";
    private const string ERR_CM002 = "CM002 - ERROR - Error while removing commands: ";
    private const string ERR_CM003 = "CM003 - ERROR - Error while adding Add Listener command: ";
    private const string ERR_CM004 = "CM004 - ERROR - Error while adding Start Listener command: ";
    private const string ERR_CM005 = "CM005 - ERROR - Error while adding Restart Logger command: ";
    private const string ERR_CM006 = "CM006 - ERROR - Error while adding Stop Listener command: ";
    private const string ERR_CM007 = "CM007 - ERROR - Error while adding Update Syslog command: ";
    private const string ERR_CM008 = "CM008 - ERROR - Error while adding Update SMTP command: ";

    /// <summary>
    /// Deletes every value under "Cmd", dropping all pending commands. A null name list means there
    /// is nothing to delete. A failure part-way leaves the remaining values in place and is only
    /// logged.
    /// </summary>
    public static void Clear() {
      try {

        string[] valueNames = Util.Registry.GetValueNames("Cmd");

        if (valueNames != null) {

          int length = valueNames.GetLength(0);

          for (int i = 0; i < length; i++)
            Util.Registry.DeleteValue(valueNames[i], "Cmd");

        }

      } catch (Exception ex) {
        Log.LogError(ERR_CM002 + ex.Message);
      }
    }

    /// <summary>
    /// Result of Next. HasCommand is true once an entry was read and decoded far enough to pass the
    /// tag switch. Cmd is still null for an unknown tag, so callers should check both.
    /// </summary>
    public struct ProcessCommand {
      public ICommand Cmd;
      public string UniqueID;
      public string ActualCmd;
      public string Listener;
      public bool HasCommand;
    }

    /// <summary>
    /// Reading this property consumes at most one entry. An empty or missing queue returns
    /// HasCommand false with empty strings.
    /// </summary>
    public static ProcessCommand Next {

      get {

        ProcessCommand res = new ProcessCommand();

        ICommand cmdToRun = null;

        string cid = "";
        string storage = "";
        string listener = "";

        try {

          string[] valueNames = Util.Registry.GetValueNames("Cmd");

          if (valueNames != null && valueNames.Length > 0) {

            // The names are time stamps, so the first in ordinal order is the oldest entry.
            Array.Sort(valueNames, StringComparer.Ordinal);
            cid = valueNames[0];
            storage = (string)Util.Registry.GetFromRegistry(cid, "Cmd");
            // The value is deleted before it is decoded and parsed, so an entry that fails to
            // decode or match is dropped rather than retried.
            Util.Registry.DeleteValue(cid, "Cmd");
            storage = EventUtil.GetStringFromStorage(storage, true);

            // Tags are five characters. A decoded text shorter than that throws, which is logged
            // and leaves HasCommand false even though the entry is already deleted.
            switch (storage.Substring(0, 5)) {

              case "LOGRS":

                listener = storage.Substring(6);

                cmdToRun = new RestartLogger(listener);

                break;

              case "START":

                listener = storage.Substring(6);

                cmdToRun = new StartListener(listener);

                break;

              // "STOP|" includes the pipe in its tag, so the name starts at index 5. The other
              // tags use index 6 to skip the pipe, so "START|web" yields "web".
              case "STOP|":

                listener = storage.Substring(5);

                cmdToRun = new StopListener(listener);

                break;

              case "ADDLS":

                listener = storage.Substring(6);

                cmdToRun = new AddListener(listener);

                break;

              // The update tags carry no listener, so Listener stays empty and any text after the
              // tag is ignored.
              case "SYSLU":

                cmdToRun = new UpdateSyslog();

                break;

              case "SMTPU":

                cmdToRun = new UpdateSmtp();

                break;

            }

            res.HasCommand = true;

          }

        } catch (Exception ex) {
          Log.LogError(ERR_CM001 + ex.Message);
        }

        // If decoding throws, storage still holds the raw registry value, so ActualCmd may be
        // undecoded text.
        res.ActualCmd = storage;

        res.Cmd = cmdToRun;
        res.UniqueID = cid;
        res.Listener = listener;

        return res;

      }

    }

    /// <summary>
    /// Each command class follows the same pattern: build "TAG|payload", encode it with the same
    /// flag Next passes when decoding, and store it under a fresh CommandID. The tag must match a
    /// case in Next or the entry comes back with a null Cmd.
    /// </summary>
    public class AddListener : BaseCommand, ICommand {

      private string _listener = "";

      public AddListener(string listener) {
        _listener = listener;
      }

      public void Post() {

        try {

          string storage = "ADDLS|" + _listener;

          storage = EventUtil.GetHexForStorage(storage, true);

          // CommandID is read here, so the value name and its queue position are fixed at posting
          // time, not at construction.
          Util.Registry.StoreInRegistry(CommandID, storage, "Cmd");

        } catch (Exception ex) {
          Log.LogError(ERR_CM003 + ex.Message);
        }

      }

    }

    public class StartListener : BaseCommand, ICommand {

      private string _listener = "";

      public StartListener(string listener) {
        _listener = listener;
      }

      public void Post() {

        try {

          string storage = "START|" + _listener;

          storage = EventUtil.GetHexForStorage(storage, true);

          Util.Registry.StoreInRegistry(CommandID, storage, "Cmd");

        } catch (Exception ex) {
          Log.LogError(ERR_CM004 + ex.Message);
        }

      }

    }

    public class RestartLogger : BaseCommand, ICommand {

      private string _listener = "";

      public RestartLogger(string listener) {
        _listener = listener;
      }

      public void Post() {

        try {

          string storage = "LOGRS|" + _listener;

          storage = EventUtil.GetHexForStorage(storage, true);

          Util.Registry.StoreInRegistry(CommandID, storage, "Cmd");

        } catch (Exception ex) {
          Log.LogError(ERR_CM005 + ex.Message);
        }

      }

    }

    /// <summary>
    /// Has no listener. Post enqueues only the tag, which Next turns back into a new UpdateSyslog.
    /// </summary>
    public class UpdateSyslog : BaseCommand, ICommand {

      public void Post() {

        try {

          string storage = "SYSLU|";

          storage = EventUtil.GetHexForStorage(storage, true);

          Util.Registry.StoreInRegistry(CommandID, storage, "Cmd");

        } catch (Exception ex) {
          Log.LogError(ERR_CM007 + ex.Message);
        }

      }

    }

    public class UpdateSmtp : BaseCommand, ICommand {

      public void Post() {

        try {

          string storage = "SMTPU|";

          storage = EventUtil.GetHexForStorage(storage, true);

          Util.Registry.StoreInRegistry(CommandID, storage, "Cmd");

        } catch (Exception ex) {
          Log.LogError(ERR_CM008 + ex.Message);
        }

      }

    }

    public class StopListener : BaseCommand, ICommand {

      private string _listener = "";

      public StopListener(string listener) {
        _listener = listener;
      }

      public void Post() {

        try {

          // The tag and pipe form the five characters that Next matches before taking the name
          // from index 5.
          string storage = "STOP|" + _listener;

          storage = EventUtil.GetHexForStorage(storage, true);

          Util.Registry.StoreInRegistry(CommandID, storage, "Cmd");

        } catch (Exception ex) {
          Log.LogError(ERR_CM006 + ex.Message);
        }

      }

    }

  }

}
