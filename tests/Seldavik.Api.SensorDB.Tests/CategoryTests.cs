/*
 * Exercises the category tree of a fresh test database whose only category is the root "Sensors".
 * Categories are inserted through a helper, then renamed, re-parented, read back as a tree and
 * deleted, one at a time or as a set. The second test checks that a category holding child
 * categories or sensors is not removed, and that a refused set delete removes none of its members.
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
    /// The category tree through SensorDBManager.
    /// </summary>
    public class CategoryTests
    {
        /// <summary>
        /// Inserts a deletable category under parentID (null makes a root) at positionNo, and
        /// returns it after InsertCategory so callers can use its CategoryID.
        /// </summary>
        private static Category Add(ISensorDB db, string description, int? parentID, int positionNo)
        {
            var category = new Category { Description = description, ParentCategoryID = parentID, PositionNo = positionNo, IsDeletable = true };
            db.InsertCategory(category);
            return category;
        }

        [Fact]
        public void AddRenameMoveAndDeleteCategories()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var root = db.GetCategories().Single(c => !c.ParentCategoryID.HasValue);
                Assert.Equal("Sensors", root.Description);

                var forces = Add(db, "Forces", root.CategoryID, 0);
                // Strains also asks for position 0, so Forces is pushed from 0 to 1.
                var strains = Add(db, "Strains", root.CategoryID, 0);
                Assert.True(db.CategoryExist(forces.CategoryID));
                // Inserting at an occupied position moves the siblings behind it.
                Assert.Equal(1, db.GetCategory(forces.CategoryID).PositionNo);

                strains.Description = "Strain gages";
                db.UpdateCategory(strains);
                Assert.Equal("Strain gages", db.GetCategory(strains.CategoryID).Description);

                // Moving a category only takes a change of ParentCategoryID followed by
                // UpdateCategory.
                strains.ParentCategoryID = forces.CategoryID;
                db.UpdateCategory(strains);
                // Expects one root node whose single child is Forces, with Strains nested under
                // Forces.
                var tree = db.GetHierarchicalCategories().Single();
                var forcesNode = tree.HierarchicalCategoryChilds.Single();
                Assert.Equal(forces.CategoryID, forcesNode.Category.CategoryID);
                Assert.Equal(strains.CategoryID, forcesNode.HierarchicalCategoryChilds.Single().Category.CategoryID);

                db.DeleteCategory(strains.CategoryID);
                Assert.False(db.CategoryExist(strains.CategoryID));

                var a = Add(db, "A", forces.CategoryID, 0);
                var b = Add(db, "B", a.CategoryID, 0);
                // The set names the parent together with its whole subtree, so no member keeps a
                // child outside the set. The delete succeeds and leaves only the root.
                db.DeleteCategories(new List<int> { forces.CategoryID, a.CategoryID, b.CategoryID });
                Assert.Single(db.GetCategories());
            }
        }

        [Fact]
        public void CategoryWithChildrenOrSensorsRefusesDelete()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var root = db.GetCategories().Single();
                var parent = Add(db, "Parent", root.CategoryID, 0);
                var child = Add(db, "Child", parent.CategoryID, 0);
                // Parent still has Child, so the delete is refused.
                Assert.Throws<CategoryHasChildsException>(() => db.DeleteCategory(parent.CategoryID));

                db.InsertSensor(new VoltageSensor { Description = "V", Category = child });
                // Child has no subcategories but now holds a sensor, which also refuses the
                // delete. The set delete fails on the same sensor.
                Assert.Throws<CategoryHasChildsException>(() => db.DeleteCategory(child.CategoryID));
                Assert.Throws<CategoryHasChildsException>(() => db.DeleteCategories(new List<int> { parent.CategoryID, child.CategoryID }));
                // Root, Parent and Child are all still there, so the refused set deleted nothing.
                Assert.Equal(3, db.GetCategories().Count);

                // A refusal in a second root tree deletes nothing in the first.
                var leaf = Add(db, "Leaf", root.CategoryID, 1);
                var secondRoot = Add(db, "Second root", null, 5);
                Add(db, "Other", secondRoot.CategoryID, 0);
                // The second root still has Other, which is not in the set, so the whole call is
                // refused.
                Assert.Throws<CategoryHasChildsException>(() => db.DeleteCategories(new List<int> { leaf.CategoryID, secondRoot.CategoryID }));
                Assert.True(db.CategoryExist(leaf.CategoryID));
            }
        }
    }
}
