/*
 * Runs ADOperations against a directory server that DirectoryFixture starts with a bash script
 * before the tests and stops after them. The fixture finds the solution folder by walking up from
 * the test binary's folder. It reads host and port from the LDAP_PROTOCOL app setting and hands
 * them, with a fresh temporary run folder, to the script's start command. Through IClassFixture,
 * xUnit builds one fixture for ADOperationsTests, so all three tests share one running server.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using TORTEZA.ADExchangeManager;
using Xunit;

namespace Tests.ADExchangeManager
{
    /// <summary>
    /// Starts the OpenLDAP stand-in of examples/ADExample/ldap at the address that the tests' App.config
    /// gives ADOperations, and stops it when the tests are done.
    /// </summary>
    public class DirectoryFixture : IDisposable
    {
        /// <summary>
        /// Bind name and password that the two search tests pass to SearchUser.
        /// </summary>
        public const string Admin = "CN=Administrator,OU=Staff,DC=example,DC=test";
        public const string AdminPassword = "Admin-Pass1";
        private readonly string m_strScript;
        /// <summary>
        /// A new GUID per fixture gives each run its own temporary folder, which Dispose removes
        /// after stopping the server.
        /// </summary>
        private readonly string m_strRunDir = Path.Combine(Path.GetTempPath(), "ADTests-" + Guid.NewGuid().ToString("N"));

        public DirectoryFixture()
        {
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one folder at a time until it reaches the folder holding DxlMail.sln. TrimEnd
            // drops a trailing separator so that GetDirectoryName returns the parent rather than
            // the same folder.
            while (!File.Exists(Path.Combine(strDir, "DxlMail.sln")))
                strDir = Path.GetDirectoryName(strDir.TrimEnd(Path.DirectorySeparatorChar));
            m_strScript = Path.Combine(strDir, "examples", "ADExample", "ldap", "slapd.sh");

            // host:port of the setting that ADOperations reads, e.g. LDAP://host:port/
            string strAddress = ConfigurationManager.AppSettings["LDAP_PROTOCOL"].Substring("LDAP://".Length).TrimEnd('/');
            int iColon = strAddress.LastIndexOf(':');
            Run("start", m_strRunDir, strAddress.Substring(0, iColon), strAddress.Substring(iColon + 1));
        }

        public void Dispose()
        {
            Run("stop", m_strRunDir);
            // Runs only after the stop command has returned; the true flag deletes the folder with
            // all its contents.
            Directory.Delete(m_strRunDir, true);
        }

        private void Run(params string[] p_args)
        {
            // The script path is quoted so that a folder with spaces stays one argument; the other
            // arguments are joined unquoted. Standard error is read to the end before WaitForExit.
            // A nonzero exit code throws with that text, so a failed start fails the fixture and
            // every test of the class.
            ProcessStartInfo objStart = new ProcessStartInfo("bash", "\"" + m_strScript + "\" " + string.Join(" ", p_args)) { UseShellExecute = false, RedirectStandardError = true };
            using (Process objProcess = Process.Start(objStart))
            {
                string strError = objProcess.StandardError.ReadToEnd();
                objProcess.WaitForExit();
                if (objProcess.ExitCode != 0)
                    throw new InvalidOperationException("slapd.sh " + p_args[0] + " failed: " + strError);
            }
        }
    }

    public class ADOperationsTests : IClassFixture<DirectoryFixture>
    {
        [Fact]
        public void SearchUser_FindsTheAccountUnderTheRootDSEsNamingContext()
        {
            DirectoryEntry objUser = new ADOperations().SearchUser("jsmith", DirectoryFixture.Admin, DirectoryFixture.AdminPassword);

            Assert.NotNull(objUser);
            // Lowercasing makes the check ignore the case of the returned path, and EndsWith skips
            // the LDAP address at its start.
            Assert.EndsWith("/cn=jsmith,ou=staff,dc=example,dc=test", objUser.Path.ToLowerInvariant());
        }

        [Fact]
        public void SearchUser_ReturnsNullForAnAccountThatIsNotThere()
        {
            Assert.Null(new ADOperations().SearchUser("nobody", DirectoryFixture.Admin, DirectoryFixture.AdminPassword));
        }

        [Fact]
        public void getExchServerName_GivesTheServerOfTheAccountsMailbox()
        {
            Assert.Equal("MAIL01", new ADOperations().getExchServerName("jsmith"));
        }
    }
}
