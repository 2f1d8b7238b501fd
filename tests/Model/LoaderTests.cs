using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Tests.Model
{
    public class LoaderTests
    {
        // The program names its reader and writer assemblies with Windows paths.
        private static readonly string s_strDllPath = typeof(LoaderTests).Assembly.Location.Replace('/', '\\');

        [Fact]
        public void GetReader_CreatesTheNamedClassWithTheArguments()
        {
            CreateParam objParam = new CreateParam();

            object objReader = new TORTEZA.ReaderManager.ReaderManager().GetReader(s_strDllPath,
                typeof(ListedReader).FullName, new object[] { objParam, "{key}" });

            Assert.Same(objParam, ((ListedReader)objReader).m_objParam);
            Assert.Equal("{key}", ((ListedReader)objReader).m_strKey);
        }

        [Fact]
        public void GetWriter_ReturnsTheWriterTheNamedFactoryMakesFromTheParameters()
        {
            CreateWriterParams objParams = new CreateWriterParams();
            objParams.p_strPath = "out.pst";

            object objWriter = new TORTEZA.WriterManager.WriterManager().GetWriter(s_strDllPath,
                typeof(ListedWriterFactory).FullName, new object[] { objParams });

            Assert.Same(objParams, ((ListedWriter)objWriter).m_objParams);
        }

        public class ListedReader
        {
            public CreateParam m_objParam;
            public string m_strKey;

            public ListedReader(CreateParam p_objParam, string p_strKey)
            {
                m_objParam = p_objParam;
                m_strKey = p_strKey;
            }
        }

        public class ListedWriterFactory : IWriterFactory
        {
            public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
            {
                return new ListedWriter { m_objParams = p_objCreateParam };
            }
        }

        public class ListedWriter : IWriter
        {
            public CreateWriterParams m_objParams;

            public event ExportSuccess OnExportSuccess { add { } remove { } }
            public event ExportFailure OnExportFailure { add { } remove { } }
            public event ExportDriveFull OnExportDriveFull { add { } remove { } }
            public event ExportFileNameChanged onExportFileNameChanged { add { } remove { } }
            public bool DiskFullContinue { get; set; }
            public bool AddFolder(Folder p_objFolder) { throw new NotSupportedException(); }
            public bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems) { throw new NotSupportedException(); }
            public bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams) { throw new NotSupportedException(); }
            public bool AddItem(Folder p_objFolder, CreateParams p_objParams) { throw new NotSupportedException(); }
            public Guid GetWriterID() { throw new NotSupportedException(); }
            public void Release() { }
        }
    }
}
