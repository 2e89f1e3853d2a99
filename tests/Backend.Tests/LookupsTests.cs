/*
 * Drives one repository object through the bridge and checks each lookup interface it offers:
 * volume label, transaction UID and DICOM UID to ROID, version read locks, usability, and cache
 * save and clear. A single RepositoryServices instance is filled with two objects first. Every
 * later assertion depends on that state and on the order of the steps, because read locks and
 * cached lookups build up across them.
 */
using System.Collections;
using Xunit;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;
using Zentevik.EvvaVex.Stubs;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    public class LookupsTests
    {
        [Fact]
        public void RepositoryLookupsGoThroughTheBridge()
        {
            RepositoryServices services = new RepositoryServices("VOL-7");
            services.Store("roid-1", "1.2.840.1", "1.2.840.10008.5.1.4.1.1.2", "Image", "1.2.3.100", "/data/vol7/img1.dcm");
            services.Store("roid-2", "1.2.840.2", "1.2.840.10008.5.1.4.1.1.4", "Series", "1.2.3.200", "/data/vol7/img2.dcm");
            // Every cast below is of this one wrapper, so all of them reach the same services
            // instance.
            object repository = NativeContainer.Wrap<object>(services, "CPMSDataRepository");

            Assert.Equal("VOL-7", ((IGetVolumeLabel)repository).VolumeLabel);

            IDataTransactionUIDToROID uids = (IDataTransactionUIDToROID)repository;
            Assert.Equal("roid-2", uids.ComputeROIDFromTransactionUid("1.2.840.2"));
            Assert.Equal("1.2.840.1", uids.ComputeTransactionUidFromROID("roid-1"));
            Assert.Throws<NotPresentException>(() => uids.ComputeROIDFromTransactionUid("9.9.9"));

            IDataDICOMUIDToROID dicom = (IDataDICOMUIDToROID)repository;
            Assert.Equal("roid-1", dicom.DicomUidToROIDRestrictedDomain("1.2.840.10008.5.1.4.1.1.2", "1.2.3.100", null));
            Assert.Equal("roid-2", dicom.DicomObjectTypeUidToROIDRestrictedDomain("Series", "1.2.3.200", null));
            Assert.Null(dicom.DicomUidToROIDRestrictedDomain("1.2.840.10008.5.1.4.1.1.2", "1.2.3.999", null));

            IDataVersionReadLock locks = (IDataVersionReadLock)repository;
            Assert.Equal("roid-1;1", locks.VersionReadLock("roid-1"));
            string[] locked;
            locks.VersionReadLocks(new[] { "roid-1", "roid-2" }, out locked);
            // roid-1 was locked once by VersionReadLock and once by the batch, hence 2.
            Assert.Equal(2, services.ReadLocksOf("roid-1"));
            Assert.Throws<NotPresentException>(() => locks.VersionReadLocks(new[] { "roid-2", "roid-9" }, out locked));
            locks.VersionReadUnlocks(new[] { "roid-1;1", "roid-2;1" });
            Assert.Throws<NotPresentException>(() => locks.VersionReadUnlocks(new[] { "roid-1;1", "roid-9;1" }));
            // roid-1 goes from 2 to 1 through the one successful unlock, so the failing unlock
            // batch released nothing. roid-2 ends at 0, so the failing lock batch with roid-9 took
            // no lock on it either, or the count would be 1 here.
            Assert.Equal(1, services.ReadLocksOf("roid-1"));
            Assert.Equal(0, services.ReadLocksOf("roid-2"));

            uint statusCode;
            string statusText;
            services.Online = false;
            Assert.False(((IVerifyUsability)repository).VerifyUsability(out statusCode, out statusText));
            Assert.Equal(1u, statusCode);
            Assert.Equal("VOL-7 offline, 2 objects, 1 read locks", statusText);

            // SaveCache runs before ClearCache so that the copy is taken while the lookups are
            // still cached. The last assertion reads the saved entry for the transaction UID
            // looked up earlier.
            Assert.Equal(2, services.CachedLookups);
            ((ISaveCache)repository).SaveCache();
            ((IManageCache)repository).ClearCache();
            Assert.Equal(0, services.CachedLookups);
            Assert.Equal("roid-2", services.SavedCache["uid:1.2.840.2"]);
        }
    }
}
