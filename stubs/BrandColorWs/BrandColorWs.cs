// Stand-in for the BrandColorWs web service: hosts IBrandColorWs over basicHttpBinding and
// answers from a catalogue file, so that beltaVex can run without the real service.
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using Selratia.B2BWebServices;
using Selratia.B2BWebServices.DataContract;

namespace BrandColorWsStub
{
    [DataContract(Name = "Catalogue", Namespace = "")]
    public class Catalogue
    {
        [DataMember] public StandardFolder[] standards;
        [DataMember] public BrandFolder[] brands;
        [DataMember] public Sample[] samples;
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class BrandColorWsService : IBrandColorWs
    {
        readonly string _user;
        readonly string _password;
        readonly Catalogue _catalogue;

        public BrandColorWsService(string user, string password, Catalogue catalogue)
        {
            _user = user;
            _password = password;
            _catalogue = catalogue;
        }

        static void Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: BrandColorWs.exe <address> <user> <password> <catalogue.xml>");
                Environment.Exit(1);
            }

            Catalogue catalogue;
            using (FileStream file = File.OpenRead(args[3]))
            {
                catalogue = (Catalogue)new DataContractSerializer(typeof(Catalogue)).ReadObject(file);
            }

            ServiceHost host = new ServiceHost(new BrandColorWsService(args[1], args[2], catalogue));
            host.AddServiceEndpoint(typeof(IBrandColorWs), new BasicHttpBinding(), new Uri(args[0]));
            host.Open();
            Console.WriteLine("BrandColorWs listening at " + args[0]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public string HelloWorld()
        {
            return "Hello World";
        }

        public Sample[] GetStandardAll(UserCredentials userCredentials, Guid[] fulltoneGuids, Filter filter, DynamicFilter dynamicFilter)
        {
            CheckUser(userCredentials);
            Geometry geo = filter == null ? Geometry.Any : filter.geo;
            return (_catalogue.samples ?? new Sample[0])
                .Where(s => fulltoneGuids != null && fulltoneGuids.Contains(s.fulltone))
                .Select(s => new Sample
                {
                    fulltone = s.fulltone, guid = s.guid, id = s.id, level = s.level, memo = s.memo, name = s.name,
                    meas = (s.meas ?? new Measurement[0])
                        .Where(m => geo == Geometry.Any || (m.conditions != null && m.conditions.geo == geo)).ToArray()
                }).ToArray();
        }

        public BrandFolder[] GetBrandFolderTree(UserCredentials userCredentials, Filter filter, DynamicFilter dynamicFilter, Guid parentFolder, int depth)
        {
            CheckUser(userCredentials);
            return Tree(_catalogue.brands, parentFolder, depth, f => f.guid, f => f.children,
                (f, children) => new BrandFolder { guid = f.guid, name = f.name, parent = f.parent, brands = f.brands, children = children });
        }

        public StandardFolder[] GetStandardFolderTree(UserCredentials userCredentials, Filter filter, DynamicFilter dynamicFilter, Guid parentFolder, int depth)
        {
            CheckUser(userCredentials);
            return Tree(_catalogue.standards, parentFolder, depth, f => f.guid, f => f.children,
                (f, children) => new StandardFolder { guid = f.guid, name = f.name, parent = f.parent, fulltones = f.fulltones, children = children });
        }

        public Stream DownloadImage(string guid)
        {
            throw new NotSupportedException();
        }

        public StandardFilterDefinition GetStandardFilterDefinition(UserCredentials userCredentials)
        {
            throw new NotSupportedException();
        }

        void CheckUser(UserCredentials userCredentials)
        {
            if (userCredentials == null || userCredentials.user != _user || userCredentials.pw != _password)
            {
                throw Fault("Wrong user or password");
            }
        }

        static FaultException<Error> Fault(string reason)
        {
            return new FaultException<Error>(new Error(), reason);
        }

        // The folders under parentFolder (Guid.Empty: the top folders), depth levels of them (all
        // when depth is below 0), copied so the catalogue itself stays whole.
        static T[] Tree<T>(T[] top, Guid parentFolder, int depth, Func<T, Guid> guid, Func<T, T[]> children, Func<T, T[], T> copy)
            where T : class
        {
            if (parentFolder != Guid.Empty)
            {
                T parent = Find(top, parentFolder, guid, children);
                if (parent == null)
                {
                    throw Fault("Unknown folder " + parentFolder);
                }
                top = children(parent);
            }
            return Cut(top, depth, children, copy);
        }

        static T Find<T>(T[] folders, Guid id, Func<T, Guid> guid, Func<T, T[]> children) where T : class
        {
            foreach (T folder in folders ?? new T[0])
            {
                T found = guid(folder) == id ? folder : Find(children(folder), id, guid, children);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static T[] Cut<T>(T[] folders, int depth, Func<T, T[]> children, Func<T, T[], T> copy)
        {
            if (depth == 0 || folders == null)
            {
                return new T[0];
            }
            return folders.Select(f => copy(f, Cut(children(f), depth - 1, children, copy))).ToArray();
        }
    }
}
