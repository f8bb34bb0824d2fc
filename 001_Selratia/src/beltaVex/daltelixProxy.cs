/*
 * Wraps a web-service client and prints standard folders, brand folders and sample measurements to
 * standard output as XML-like text. The constructor builds the client and probes it with
 * HelloWorld; a failed probe leaves _client null, which IsAlive reports. CouldConnect also
 * requires non-empty credentials, and each public WriteOut method checks it first. It then builds
 * credentials and a Filter set to Geometry.Any, makes one service call and walks the returned
 * arrays through recursive private writers. A false from any writer is passed straight up, so text
 * already printed stays on the console and the caller must rely on the return value. Close
 * releases the client and must come after the last WriteOut call.
 */
using System;
using System.Security;
using System.ServiceModel;
using System.Xml;
using Selratia.B2BWebServices;
using Selratia.B2BWebServices.DataContract;

namespace beltaVex
{
    class daltelixProxy
    {
        /// <summary>
        /// Null when the constructor's probe failed or after Close; IsAlive and every service call
        /// depend on this field.
        /// </summary>
        BrandColorWsClient _client = null;
        /// <summary>
        /// Credentials are stored as empty strings, never null, so the single IsNullOrEmpty test in
        /// CouldConnect covers both missing and blank values.
        /// </summary>
        string _userName = string.Empty;
        string _userPassword = string.Empty;

        /// <summary>
        /// An empty or null url leaves _client null, so IsAlive is false without any network
        /// attempt; otherwise the binding comes from the named endpoint configuration and url
        /// overrides its address.
        /// </summary>
        internal daltelixProxy(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    _client = new BrandColorWsClient("BasicHttpBinding_IBrandColorWs", url);
                    // HelloWorld is only a connectivity probe: an unreachable host, a bad address
                    // or a TLS failure throws here and lands in the catch.
                    _client.HelloWorld();
                }
                catch (Exception)
                {
                    // _client is still null if the constructor itself threw; Abort rather than
                    // Close is used because the channel may already be faulted.
                    if (_client != null) _client.Abort();
                    _client = null;
                }
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                // Null and "" both become "", keeping the never-null rule of the backing field.
                if (string.IsNullOrEmpty(value))
                {
                    _userName = string.Empty;
                }
                else
                {
                    _userName = value;
                }
            }
        }

        public string UserPassword
        {
            get
            {
                return _userPassword;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _userPassword = string.Empty;
                }
                else
                {
                    _userPassword = value;
                }
            }
        }

        /// <summary>
        /// Reflects only the constructor's probe and whether Close has run; the service is not
        /// contacted again.
        /// </summary>
        public bool IsAlive()
        {
            if (_client == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A purely local check: a live client plus non-empty user name and password; wrong
        /// credentials are not detected here.
        /// </summary>
        public bool CouldConnect()
        {
            if (!IsAlive())
            {
                return false;
            }

            if (string.IsNullOrEmpty(_userName) || string.IsNullOrEmpty(_userPassword))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A graceful Close can throw when the channel is faulted, so Abort is the fallback;
        /// nulling the field makes a second Close a no-op and IsAlive false afterwards.
        /// </summary>
        public void Close()
        {
            if (_client != null)
            {
                try
                {
                    _client.Close();
                }
                catch (Exception)
                {
                    _client.Abort();
                }

                _client = null;
            }
        }

        /// <summary>
        /// rootId and depth go to the service unchanged; false means missing credentials, a service
        /// failure or an invalid node in the reply.
        /// </summary>
        public bool WriteOutStandardTree(Guid rootId, int depth)
        {
            if (!CouldConnect())
            {
                return false;
            }

            UserCredentials userCredentials = new UserCredentials();
            userCredentials.user = UserName;
            userCredentials.pw = UserPassword;

            Filter filter = new Filter();
            // Only geo is set on the filter; every other filter field keeps its default value.
            filter.geo = Selratia.B2BWebServices.Geometry.Any;

            StandardFolder[] folder = null;
            try
            {
                // Any exception is turned into null, so a service fault and a null reply both end
                // in the same false result.
                folder = _client.GetStandardFolderTree(userCredentials, filter, null, rootId, depth);
            }
            catch (Exception)
            {
                folder = null;
            }

            if (folder == null)
            {
                return false;
            }

            // An outer Folder element with a Type but no Name or ID wraps all top-level folders of
            // the reply.
            Console.Out.WriteLine("<Folder>");
            Console.Out.WriteLine("<Type>StandardFolder</Type>");
            Console.Out.WriteLine("<Children>");
            // Stops at the first invalid folder; the closing Children and Folder lines are then
            // not printed.
            for (int i = 0; i < folder.Length; i++)
            {
                if (!WriteOutStandardFolder(folder[i]))
                {
                    return false;
                }
            }
            Console.Out.WriteLine("</Children>");
            Console.Out.WriteLine("</Folder>");

            return true;
        }

        /// <summary>
        /// Same flow as WriteOutStandardTree, but with the brand tree call and brand writers.
        /// </summary>
        public bool WriteOutBrandTree(Guid rootId, int depth)
        {
            if (!CouldConnect())
            {
                return false;
            }

            UserCredentials userCredentials = new UserCredentials();
            userCredentials.user = UserName;
            userCredentials.pw = UserPassword;

            Filter filter = new Filter();
            filter.geo = Selratia.B2BWebServices.Geometry.Any;

            BrandFolder[] folder = null;
            try
            {
                folder = _client.GetBrandFolderTree(userCredentials, filter, null, rootId, depth);
            }
            catch (Exception)
            {
                folder = null;
            }

            if (folder == null)
            {
                return false;
            }

            Console.Out.WriteLine("<Folder>");
            Console.Out.WriteLine("<Type>BrandFolder</Type>");
            Console.Out.WriteLine("<Children>");
            for (int i = 0; i < folder.Length; i++)
            {
                if (!WriteOutBrandFolder(folder[i]))
                {
                    return false;
                }
            }
            Console.Out.WriteLine("</Children>");
            Console.Out.WriteLine("</Folder>");

            return true;
        }

        /// <summary>
        /// All requested ids go to the service in one call; the reply is then grouped per id on the
        /// client side.
        /// </summary>
        public bool WriteOutStandardsSamples(Guid[] standards)
        {
            if (!CouldConnect())
            {
                return false;
            }

            UserCredentials userCredentials = new UserCredentials();
            userCredentials.user = UserName;
            userCredentials.pw = UserPassword;

            Filter filter = new Filter();
            filter.geo = Selratia.B2BWebServices.Geometry.Any;

            Sample[] sample = null;
            try
            {
                sample = _client.GetStandardAll(userCredentials, standards, filter, null);
            }
            catch (Exception)
            {
                sample = null;
            }

            if (sample == null)
            {
                return false;
            }

            Console.Out.WriteLine("<Standards>");
            // With a null id array and a non-null reply, an empty Standards element is printed and
            // true returned.
            if (standards != null)
            {
                for (int i = 0; i < standards.Length; i++)
                {
                    if (!WriteOutStandardSamples(standards[i], sample))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Standards>");

            return true;
        }

        #region private helpers

        /// <summary>
        /// Recursion depth follows the folder nesting the service returned; subfolders print before
        /// the folder's own standards.
        /// </summary>
        private bool WriteOutStandardFolder(StandardFolder folder)
        {
            if (folder == null)
            {
                return false;
            }

            // An empty guid is treated as invalid and aborts the whole walk, not just this folder.
            if (folder.guid == Guid.Empty)
            {
                return false;
            }

            Console.Out.WriteLine("<Folder>");
            Console.Out.WriteLine("<Type>StandardFolder</Type>");
            // SecurityElement.Escape replaces &, <, >, quotes and apostrophes so names cannot
            // break the markup.
            Console.Out.WriteLine("<Name>" + SecurityElement.Escape(folder.name) + "</Name>");
            // Default Guid formatting gives the 36-character hyphenated form.
            Console.Out.WriteLine("<ID>" + folder.guid.ToString() + "</ID>");

            Console.Out.WriteLine("<Children>");
            if (folder.children != null)
            {
                for (int i = 0; i < folder.children.Length; i++)
                {
                    if (!WriteOutStandardFolder(folder.children[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Children>");

            Console.Out.WriteLine("<Standards>");
            if (folder.fulltones != null)
            {
                for (int i = 0; i < folder.fulltones.Length; i++)
                {
                    if (!WriteOutStandard(folder.fulltones[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Standards>");

            Console.Out.WriteLine("</Folder>");

            return true;
        }

        /// <summary>
        /// Unlike standard folders, subfolders and brands share one Children element and no
        /// Standards element is written.
        /// </summary>
        private bool WriteOutBrandFolder(BrandFolder folder)
        {
            if (folder == null)
            {
                return false;
            }

            if (folder.guid == Guid.Empty)
            {
                return false;
            }

            Console.Out.WriteLine("<Folder>");
            Console.Out.WriteLine("<Type>BrandFolder</Type>");
            Console.Out.WriteLine("<Name>" + SecurityElement.Escape(folder.name) + "</Name>");
            Console.Out.WriteLine("<ID>" + folder.guid.ToString() + "</ID>");

            Console.Out.WriteLine("<Children>");
            if (folder.children != null)
            {
                for (int i = 0; i < folder.children.Length; i++)
                {
                    if (!WriteOutBrandFolder(folder.children[i]))
                    {
                        return false;
                    }
                }
            }
            // Brands are appended inside the same Children element after all subfolders.
            if (folder.brands != null)
            {
                for (int i = 0; i < folder.brands.Length; i++)
                {
                    if (!WriteOutBrand(folder.brands[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Children>");
            Console.Out.WriteLine("</Folder>");

            return true;
        }

        /// <summary>
        /// A brand is printed as a Folder of Type Brand: its designs become Children and its
        /// fulltones go under Standards.
        /// </summary>
        private bool WriteOutBrand(BrandPreview brand)
        {
            if (brand == null)
            {
                return false;
            }

            if (brand.guid == Guid.Empty)
            {
                return false;
            }

            Console.Out.WriteLine("<Folder>");
            Console.Out.WriteLine("<Type>Brand</Type>");
            Console.Out.WriteLine("<Name>" + SecurityElement.Escape(brand.name) + "</Name>");
            Console.Out.WriteLine("<ID>" + brand.guid.ToString() + "</ID>");

            Console.Out.WriteLine("<Children>");
            if (brand.designs != null)
            {
                for (int i = 0; i < brand.designs.Length; i++)
                {
                    if (!WriteOutDesign(brand.designs[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Children>");

            Console.Out.WriteLine("<Standards>");
            if (brand.fulltones != null)
            {
                for (int i = 0; i < brand.fulltones.Length; i++)
                {
                    if (!WriteOutStandard(brand.fulltones[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Standards>");

            Console.Out.WriteLine("</Folder>");

            return true;
        }

        /// <summary>
        /// A design has no Children element, only the standards attached to it.
        /// </summary>
        private bool WriteOutDesign(DesignPreview design)
        {
            if (design == null)
            {
                return false;
            }

            if (design.guid == Guid.Empty)
            {
                return false;
            }

            Console.Out.WriteLine("<Folder>");
            Console.Out.WriteLine("<Type>Design</Type>");
            Console.Out.WriteLine("<Name>" + SecurityElement.Escape(design.name) + "</Name>");
            Console.Out.WriteLine("<ID>" + design.guid.ToString() + "</ID>");

            Console.Out.WriteLine("<Standards>");
            if (design.fulltones != null)
            {
                for (int i = 0; i < design.fulltones.Length; i++)
                {
                    if (!WriteOutStandard(design.fulltones[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Standards>");

            Console.Out.WriteLine("</Folder>");

            return true;
        }

        /// <summary>
        /// Recurses through fp, so nested standards appear inside this standard's own Standards
        /// element.
        /// </summary>
        private bool WriteOutStandard(FulltonePreview standard)
        {
            if (standard == null)
            {
                return false;
            }

            if (standard.guid == Guid.Empty)
            {
                return false;
            }

            Console.Out.WriteLine("<Standard>");
            Console.Out.WriteLine("<Name>" + SecurityElement.Escape(standard.name) + "</Name>");
            Console.Out.WriteLine("<ID>" + standard.guid.ToString() + "</ID>");
            // XmlConvert writes culture-invariant numbers, so a value prints as 52.5 and not 52,5
            // on any locale; the three values are separated by single spaces.
            Console.Out.WriteLine("<Lab>" + XmlConvert.ToString(standard.L) + " " +
                XmlConvert.ToString(standard.a) + " " + XmlConvert.ToString(standard.b) + "</Lab>");

            Console.Out.WriteLine("<Standards>");
            if (standard.fp != null)
            {
                for (int i = 0; i < standard.fp.Length; i++)
                {
                    if (!WriteOutStandard(standard.fp[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Standards>");

            Console.Out.WriteLine("</Standard>");

            return true;
        }

        /// <summary>
        /// Prints every sample whose fulltone equals this id, scanning the whole reply, so the work
        /// grows with requested ids times samples.
        /// </summary>
        private bool WriteOutStandardSamples(Guid standard, Sample[] samples)
        {
            if (standard == Guid.Empty || samples == null)
            {
                return false;
            }

            bool bAnySample = false;

            Console.Out.WriteLine("<Standard>");
            Console.Out.WriteLine("<ID>" + standard.ToString() + "</ID>");
            for (int i = 0; i < samples.Length; i++)
            {
                if (samples[i].fulltone == standard)
                {
                    bAnySample = true;
                    if (!WriteOutSample(samples[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Standard>");

            // The Standard element is closed first, then false is returned when nothing matched;
            // for ids A and B with samples only for A, B prints an empty element and the whole
            // call fails before the closing Standards line.
            if (!bAnySample)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the sample's level and measurements are printed; its id, name and memo are not.
        /// </summary>
        private bool WriteOutSample(Sample sample)
        {
            if (sample == null)
            {
                return false;
            }

            Console.Out.WriteLine("<Sample>");
            Console.Out.WriteLine("<Value>" + XmlConvert.ToString(sample.level) + "</Value>");
            if (sample.meas != null)
            {
                for (int i = 0; i < sample.meas.Length; i++)
                {
                    if (!WriteOutMeasurement(sample.meas[i]))
                    {
                        return false;
                    }
                }
            }
            Console.Out.WriteLine("</Sample>");

            return true;
        }

        private bool WriteOutMeasurement(Measurement measure)
        {
            if (measure == null)
            {
                return false;
            }

            // Both parts are dereferenced below, so either being null rejects the measurement and
            // aborts the walk.
            if (measure.conditions == null || measure.overwhite == null)
            {
                return false;
            }

            Console.Out.WriteLine("<Measurement>");
            Console.Out.WriteLine("<Device>" + SecurityElement.Escape(measure.conditions.instrument) + "</Device>");
            Console.Out.WriteLine("<Filter>" + SecurityElement.Escape(measure.conditions.filter) + "</Filter>");
            // Enum ToString gives the member name, for example Any, not its numeric value.
            Console.Out.WriteLine("<Geometry>" + measure.conditions.geo.ToString() + "</Geometry>");
            Console.Out.WriteLine("<Specular>" + SecurityElement.Escape(measure.conditions.specular) + "</Specular>");
            Console.Out.WriteLine("<Min>" + measure.conditions.min.ToString() + "</Min>");
            Console.Out.WriteLine("<Max>" + measure.conditions.max.ToString() + "</Max>");
            Console.Out.WriteLine("<Res>" + measure.conditions.res.ToString() + "</Res>");
            // Count comes from datapoints and is not derived from the spectrum array below, so the
            // two are independent values.
            Console.Out.WriteLine("<Count>" + measure.conditions.datapoints.ToString() + "</Count>");
            // The spectrum goes on one line as the Y of each overwhite entry; three entries with Y
            // 0.1, 0.2 and 0.3 print <Spectrum>0.1 0.2 0.3</Spectrum>.
            Console.Out.Write("<Spectrum>");
            for (int i = 0; i < measure.overwhite.Length; i++)
            {
                // A space precedes every value except the first, so no separator leads or trails.
                if (i > 0)
                {
                    Console.Out.Write(" ");
                }

                Console.Out.Write(XmlConvert.ToString(measure.overwhite[i].Y));
            }
            Console.Out.WriteLine("</Spectrum>");

            Console.Out.WriteLine("</Measurement>");

            return true;
        }

        #endregion
    }
}
