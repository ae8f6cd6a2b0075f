/*
 * Stores descriptors for one sensor, some with a byte attachment, and checks that an update keeps
 * or replaces the attachment and that deleting the sensor removes its descriptors. The second test
 * pins the size limit: MaxAttachmentLength bytes are accepted, while one byte more is refused on
 * insert and on update and leaves the stored data as it was.
 */
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Exceptions;
using Xunit;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// Descriptors and their attachments through SensorDBManager.
    /// </summary>
    public class DescriptorTests
    {
        [Fact]
        public void DescriptorsWithAttachmentsAreStoredReplacedAndDeleted()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var sensor = new VoltageSensor { Description = "V", Category = db.GetCategories().Single() };
                db.InsertSensor(sensor);

                db.InsertDescriptor(new Descriptor { SensorID = sensor.SensorID, Description = "Data sheet", FileName = "sheet.pdf" }, new byte[] { 1, 2, 3 });
                // A descriptor without an attachment. Both descriptors count toward the sensor's
                // Descriptors.
                db.InsertDescriptor(new Descriptor { SensorID = sensor.SensorID, Description = "Note", FileName = "note.txt" });
                var sheet = db.GetDescriptors(sensor).Single(d => d.FileName == "sheet.pdf");
                Assert.Equal(new byte[] { 1, 2, 3 }, db.GetAttachment(sheet.DescriptorID));
                Assert.Equal(2, db.GetSensor(sensor.SensorID).Descriptors.Count);

                sheet.Description = "Data sheet v2";
                // Updating without bytes changes the text and keeps the stored attachment.
                db.UpdateDescriptor(sheet);
                Assert.Equal("Data sheet v2", db.GetDescriptor(sheet.DescriptorID).Description);
                Assert.Equal(new byte[] { 1, 2, 3 }, db.GetAttachment(sheet.DescriptorID));

                // Passing bytes replaces the attachment.
                db.UpdateDescriptor(sheet, new byte[] { 9 });
                Assert.Equal(new byte[] { 9 }, db.GetAttachment(sheet.DescriptorID));

                db.DeleteDescriptor(sheet.DescriptorID);
                // GetDescriptors without a sensor lists all descriptors, and only the note
                // remains.
                Assert.Single(db.GetDescriptors());

                // Deleting the sensor also deletes its remaining descriptor.
                db.DeleteSensor(sensor.SensorID);
                Assert.Empty(db.GetDescriptors());
            }
        }

        [Fact]
        public void AttachmentLargerThanTheLimitIsRefused()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var sensor = new VoltageSensor { Description = "V", Category = db.GetCategories().Single() };
                db.InsertSensor(sensor);
                var descriptor = new Descriptor { SensorID = sensor.SensorID, Description = "Big", FileName = "big.bin" };

                // One byte over the limit is refused, and nothing is stored.
                Assert.Throws<AttachmentToLargeException>(() => db.InsertDescriptor(descriptor, new byte[db.MaxAttachmentLength + 1]));
                Assert.Empty(db.GetDescriptors());

                // Exactly MaxAttachmentLength bytes is accepted, so the limit is inclusive.
                db.InsertDescriptor(descriptor, new byte[db.MaxAttachmentLength]);
                var stored = db.GetDescriptors().Single();
                Assert.Throws<AttachmentToLargeException>(() => db.UpdateDescriptor(stored, new byte[db.MaxAttachmentLength + 1]));
                // The refused update leaves the earlier attachment in place at full length.
                Assert.Equal(db.MaxAttachmentLength, db.GetAttachment(stored.DescriptorID).Length);
            }
        }
    }
}
