/*
 * Console entry point that takes the service address, a user name, a password and one command,
 * then prints results and status lines to standard output. Global TLS settings and a certificate
 * callback are installed first, because constructing the proxy already contacts the service.
 * Missing address or a failed probe ends the run with START_ERROR; otherwise each command prints
 * its output followed by SUCCESS 0 or an ERROR code. The proxy is closed at the end of every path
 * that gets past the start checks.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace beltaVex
{
    class Program
    {
        static void Main(string[] args)
        {
            // Must come before the proxy is built, since the constructor calls the service;
            // assignment restricts the process to TLS 1.2 rather than adding it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The callback is process-wide and applies to every HTTPS connection made by this run.
            ServicePointManager.ServerCertificateValidationCallback +=
                CertificateValidation;

            if (args.Length == 0)
            {
                Console.Out.WriteLine("START_ERROR 1");
                return;
            }

            daltelixProxy proxy = new daltelixProxy(args[0]);
            // The probe failed and _client is already null, so returning without Close leaves
            // nothing open.
            if (!proxy.IsAlive())
            {
                Console.Out.WriteLine("START_ERROR 2");
                return;
            }

            // With fewer than three arguments the credentials stay empty, so later service
            // commands fail with ERROR 4 and TEST prints ERROR 3.
            if (args.Length >= 3)
            {
                proxy.UserName = args[1];
                proxy.UserPassword = args[2];
            }

            string[] mainArgs = null;
            int mainArgsSize = 0;
            // The command starts at args[3]; for example "url user pw /s - 2" gives mainArgs
            // ["/s", "-", "2"] and mainArgsSize 3.
            if (args.Length > 3)
            {
                mainArgsSize = args.Length - 3;
                mainArgs = new string[mainArgsSize];
                for (int i = 3; i < args.Length; i++)
                {
                    mainArgs[i - 3] = args[i];
                }
            }

            if (mainArgsSize > 0)
            {
                // Tests only local state, alive client and non-empty credentials; the credentials
                // are not checked against the service.
                if (mainArgs[0] == "TEST" || mainArgs[0] == "/t")
                {
                    if (proxy.CouldConnect())
                    {
                        Console.Out.WriteLine("SUCCESS 0");
                    }
                    else
                    {
                        Console.Out.WriteLine("ERROR 3");
                    }
                }
                else if (mainArgs[0] == "SET_USER" || mainArgs[0] == "/u")
                {
                    // Needs the command plus two values; success is printed without contacting the
                    // service.
                    if (mainArgsSize < 3)
                    {
                        Console.Out.WriteLine("ERROR 1");
                    }
                    else
                    {
                        proxy.UserName = mainArgs[1];
                        proxy.UserPassword = mainArgs[2];

                        Console.Out.WriteLine("SUCCESS 0");
                    }
                }
                else if (mainArgs[0] == "GET_STD_TREE" || mainArgs[0] == "/s")
                {
                    // Defaults used when parameters are omitted: an empty root id and depth -1,
                    // both sent to the service unchanged.
                    Guid rootFolderId = Guid.Empty;
                    int depth = -1;

                    bool bGuidConversionError = false;
                    if (mainArgsSize > 1)
                    {
                        // "-" keeps the empty root id so a depth can still be given, as in "/s -
                        // 2".
                        if (mainArgs[1] != "-")
                        {
                            try
                            {
                                rootFolderId = new Guid(mainArgs[1]);
                            }
                            catch (Exception)
                            {
                                bGuidConversionError = true;
                            }
                        }

                        if (mainArgsSize > 2)
                        {
                            try
                            {
                                // A non-numeric or out-of-range depth such as "abc" or
                                // "3000000000" throws and sets the same flag as a bad guid, giving
                                // ERROR 3.
                                depth = Convert.ToInt32(mainArgs[2]);
                            }
                            catch (Exception)
                            {
                                bGuidConversionError = true;
                            }
                        }
                    }

                    if (bGuidConversionError)
                    {
                        Console.Out.WriteLine("ERROR 3");
                    }
                    else
                    {
                        // ERROR 4 covers missing credentials, a service failure and any invalid
                        // node in the returned tree.
                        if (proxy.WriteOutStandardTree(rootFolderId, depth))
                        {
                            Console.Out.WriteLine("SUCCESS 0");
                        }
                        else
                        {
                            Console.Out.WriteLine("ERROR 4");
                        }
                    }
                }
                else if (mainArgs[0] == "GET_BRAND_TREE" || mainArgs[0] == "/b")
                {
                    // Same argument handling as the standard tree command, including "-" for the
                    // root and the same defaults.
                    Guid rootFolderId = Guid.Empty;
                    int depth = -1;

                    bool bGuidConversionError = false;
                    if (mainArgsSize > 1)
                    {
                        if (mainArgs[1] != "-")
                        {
                            try
                            {
                                rootFolderId = new Guid(mainArgs[1]);
                            }
                            catch (Exception)
                            {
                                bGuidConversionError = true;
                            }
                        }

                        if (mainArgsSize > 2)
                        {
                            try
                            {
                                depth = Convert.ToInt32(mainArgs[2]);
                            }
                            catch (Exception)
                            {
                                bGuidConversionError = true;
                            }
                        }
                    }

                    if (bGuidConversionError)
                    {
                        Console.Out.WriteLine("ERROR 3");
                    }
                    else
                    {
                        if (proxy.WriteOutBrandTree(rootFolderId, depth))
                        {
                            Console.Out.WriteLine("SUCCESS 0");
                        }
                        else
                        {
                            Console.Out.WriteLine("ERROR 4");
                        }
                    }
                }
                else if (mainArgs[0] == "GET_MEASURES" || mainArgs[0] == "/m")
                {
                    if (mainArgsSize > 1)
                    {
                        bool bGuidConversionError = false;

                        // Every argument after the command is one standard id; the first
                        // unparsable one stops the loop, so "/m id1 x" prints ERROR 3 without
                        // calling the service.
                        Guid[] standardIds = new Guid[mainArgsSize - 1];
                        for (int i = 1; i < mainArgsSize; i++)
                        {
                            try
                            {
                                standardIds[i - 1] = new Guid(mainArgs[i]);
                            }
                            catch (Exception)
                            {
                                bGuidConversionError = true;
                                break;
                            }
                        }

                        if (bGuidConversionError)
                        {
                            Console.Out.WriteLine("ERROR 3");
                        }
                        else
                        {
                            if (proxy.WriteOutStandardsSamples(standardIds))
                            {
                                Console.Out.WriteLine("SUCCESS 0");
                            }
                            else
                            {
                                Console.Out.WriteLine("ERROR 4");
                            }
                        }
                    }
                    else
                    {
                        // ERROR 1 means the command lacked its required parameters; the same code
                        // is used when no command was given.
                        Console.Out.WriteLine("ERROR 1");
                    }
                }
                else
                {
                    // Don't know what to do, no "catch all".
                    Console.Out.WriteLine("ERROR 3");
                }
            }
            else
            {
                Console.Out.WriteLine("ERROR 1");
            }

            // Reached after every command branch, including errors; only the two START_ERROR
            // returns skip it.
            proxy.Close();
        }

        /// <summary>
        /// Accepts a certificate with no policy errors; with only a name mismatch it accepts when
        /// the certificate's simple name, lowercased, equals a fixed wildcard name exactly. Any
        /// other error, or a name mismatch combined with another flag, is rejected because the
        /// comparisons test whole flag values.
        /// </summary>
        static bool CertificateValidation(
            object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                string checkValue = "*.cyvavo.com";
                // The simple name is read from the certificate's subject and lowercased so the
                // comparison ignores case.
                string certName = new X509Certificate2(certificate).GetNameInfo(X509NameType.SimpleName, false).ToLower();

                if (certName == checkValue)
                {
                    return true;
                }

                return false;
            }

            return false;
        }
    }
}
