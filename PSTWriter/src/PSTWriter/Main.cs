/*
 * Two plain field holders with no behavior: one bundles a message item, parameters, a folder and a
 * result flag, and points to the other, which pairs a PersonalStorage with a file name.
 */
using Aspose.Email;
using Aspose.Email.Storage.Pst;

using TORTEZA;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;


namespace PSTWriter
{
  #region CALLBACK CONFIG CLASSES

  internal class addParams
  {
    internal GenericMessageItem _object_messageitem;
    internal CreateParams _object_Params;

    /// <summary>
    /// ObjectData is a class, so every holder given the same instance sees the same storage and
    /// flags.
    /// </summary>
    internal ObjectData _object_data;
    internal TORTEZA.SysMessagingItems.Folder _object_folder;
    internal bool ReturnResult;
  }

  internal class ObjectData
  {
    internal PersonalStorage _object_Personalstorage;
    internal string string_filename;
    internal bool _bool_available;
  }

  #endregion CALLBACK CONFIG CLASSES
}
