/*
 * Runs ResourceRecipeItemDAO against the database and checks both the items it writes and the
 * state of the parent resource_recipe row, which the DAO recomputes after item changes. NewRecipe
 * seeds a recipe in the state old, so any later state shows the DAO rewrote it, and RecipeState
 * reads it back. The theory feeds raw item states to RefreshParentStateByRid to pin down which
 * recipe state each mix of items yields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Resources
{
    public class ResourceRecipeItemTests
    {
        static string NewRecipe(System.Data.Common.DbConnection connection)
        {
            string recipe = Rows.Id();
            Db.Run(connection, "insert into resource_recipe(id,state) values(@p0,'old')", recipe);
            return recipe;
        }

        static string RecipeState(System.Data.Common.DbConnection connection, string recipe)
        {
            return (string)Db.Scalar(connection, "select state from resource_recipe where id=@p0", recipe);
        }

        static ResourceRecipeItemModel Item(string recipe, string name, int priority)
        {
            // Items start unchecked; the folder after resources in the path, ann here, is what
            // FindByIds reports as UserName.
            return new ResourceRecipeItemModel { RecipeId = recipe, Type = "video", Name = name, Path = @"d:\media\resources\ann\" + name, Length = 30, Volume = 50, State = "unchecked", Priority = priority, CheckTime = DateTime.Now };
        }

        [Fact]
        public void ResourceRecipeItemDAOAddsFindsChangesAndDeletesItemsAndKeepsTheRecipeStateInStep()
        {
            var dao = new ResourceRecipeItemDAO();
            using (var connection = Db.Open())
            {
                string recipe = NewRecipe(connection);
                var late = Item(recipe, "b.mp4", 2);
                string lateId = dao.Add(late, connection), earlyId = dao.Add(Item(recipe, "a.mp4", 1), connection);
                Assert.Equal(late.Id, lateId);
                // Adding unchecked items turns the recipe from old to unchecked.
                Assert.Equal("unchecked", RecipeState(connection, recipe));
                // Default order is by priority ascending: a.mp4 at 1 comes before b.mp4 at 2.
                Assert.Equal(new[] { earlyId, lateId }, dao.FindByRecipeId(recipe, connection).Select(m => m.Id));
                // The third argument supplies the order clause, here reversing the list.
                Assert.Equal(new[] { lateId, earlyId }, dao.FindByRecipeId(recipe, connection, " order by priority desc").Select(m => m.Id));
                // A suffix that is not an order clause is dropped and the default order holds.
                Assert.Equal(new[] { earlyId, lateId }, dao.FindByRecipeId(recipe, connection, "; drop table ad").Select(m => m.Id));
                Assert.Equal(2, dao.FindIdsByRecipeId(recipe, connection).Count);
                Assert.Equal(recipe, dao.FindRecipeId(lateId, connection));

                late.Name = "c.mp4";
                Assert.True(dao.Modify(late, connection));
                // Each single-column update returns true when the row exists; && stops at the
                // first false.
                Assert.True(dao.UpdatePriority(lateId, 0, connection) && dao.UpdateVolume(lateId, 9, connection) && dao.UpdateLength(lateId, 60, connection));
                Assert.True(dao.UpdateName(lateId, "d.mp4", connection) && dao.UpdatePath(lateId, "/srv/resources/bob/d.mp4", connection));
                var found = dao.FindById(lateId, connection);
                Assert.Equal("d.mp4 0 9 60 /srv/resources/bob/d.mp4", string.Join(" ", found.Name, found.Priority, found.Volume, found.Length, found.Path));
                // UserName comes from the folder after resources in either a backslash or a slash
                // path, so the updated item gives bob and the untouched one ann; ordering by
                // priority puts the item set to 0 first.
                Assert.Equal(new[] { "bob", "ann" }, dao.FindByIds(new List<string> { lateId, earlyId }, connection).OrderBy(m => m.Priority).Select(m => m.UserName));

                Assert.True(dao.Delete(earlyId, connection));
                Assert.False(dao.Delete(earlyId, connection));
                Assert.Null(dao.FindById(earlyId, connection));
                // Removing the last item leaves the recipe empty; a second call has nothing to
                // remove.
                Assert.True(dao.DeleteByRecipeId(recipe, connection));
                Assert.Equal("empty", RecipeState(connection, recipe));
                Assert.False(dao.DeleteByRecipeId(recipe, connection));
                Assert.Equal(0, dao.DeleteByIDSet(new List<string>(), connection));
            }
        }

        [Fact]
        public void ResourceRecipeItemDAOChecksRejectsAndSetsItemStatesWithTheirRecipe()
        {
            var dao = new ResourceRecipeItemDAO();
            using (var connection = Db.Open())
            {
                string recipe = NewRecipe(connection);
                string a = dao.Add(Item(recipe, "a", 1), connection), b = dao.Add(Item(recipe, "b", 2), connection), c = dao.Add(Item(recipe, "c", 3), connection);
                DateTime when = DateTime.Today.AddHours(9.5);
                // Checking one of three items leaves a mix, so the recipe becomes changed.
                Assert.Equal(1, dao.CheckByIDSet(new List<string> { a }, "boss", when, connection));
                Assert.Equal(when, dao.FindById(a, connection).CheckTime);
                Assert.Equal("changed", RecipeState(connection, recipe));
                // Once all three are checked the recipe is checked; rechecking a counts again,
                // giving 3.
                Assert.Equal(3, dao.CheckByIDSet(new List<string> { a, b, c }, "boss", DateTime.Today, connection));
                Assert.Equal("checked boss", RecipeState(connection, recipe) + " " + dao.FindById(c, connection).CheckUserId);
                // Unchecking marks items rejected and the recipe unchecked, and stores when in
                // unCheckTime.
                Assert.Equal(3, dao.UnCheckByIDSet(new List<string> { a, b, c }, "boss", when, connection));
                Assert.Equal(when, Db.Scalar(connection, "select unCheckTime from resource_recipe_item where id=@p0", c));
                Assert.Equal("unchecked rejected", RecipeState(connection, recipe) + " " + dao.FindById(c, connection).State);
                Assert.True(dao.UpdateState(a, "checked", connection));
                Assert.Equal("changed", RecipeState(connection, recipe));
                // Setting all items checked gives a checked recipe, while all rejected gives
                // unchecked, matching the uncheck case above.
                Assert.True(dao.UpdateStateByRecipeId(recipe, "checked", connection));
                Assert.Equal("checked", RecipeState(connection, recipe));
                Assert.True(dao.UpdateStateByRecipeId(recipe, "rejected", connection));
                Assert.Equal("unchecked", RecipeState(connection, recipe));
                Assert.Equal(2, dao.DeleteByIDSet(new List<string> { a, b }, connection));
                // The recipe keeps only c, and deleting it leaves the recipe empty.
                Assert.Equal(new[] { c }, dao.FindIdsByRecipeId(recipe, connection));
                Assert.True(dao.Delete(c, connection));
                Assert.Equal("empty", RecipeState(connection, recipe));
            }
        }

        /// <summary>
        /// Each case lists item states split at commas, an empty piece stored as an empty string
        /// and - stored as NULL; e.g. an empty string plus unchecked gives unchecked, NULL plus an
        /// empty string also gives unchecked, a lone unknown state or no items gives empty, and
        /// unchecked mixed with rejected returns false and leaves the recipe at old.
        /// </summary>
        [Theory]
        [InlineData(",unchecked", "unchecked", true)]
        [InlineData("unchecked,rejected", "old", false)]
        [InlineData("other", "empty", true)]
        [InlineData("", "empty", true)]
        [InlineData("-,", "unchecked", true)]
        public void RefreshParentStateByRidDerivesTheRecipeStateFromTheStatesOfItsItems(string itemStates, string recipeState, bool result)
        {
            using (var connection = Db.Open())
            {
                string recipe = NewRecipe(connection);
                // Splitting an empty string yields one empty piece, so the filter skips it and the
                // empty case inserts no item at all.
                foreach (string state in itemStates.Split(',').Where(s => itemStates != ""))
                    Db.Run(connection, "insert into resource_recipe_item(id,recipeId,state) values(@p0,@p1,nullif(@p2,'-'))", Rows.Id(), recipe, state);
                Assert.Equal(result, new ResourceRecipeItemDAO().RefreshParentStateByRid(recipe, connection));
                Assert.Equal(recipeState, RecipeState(connection, recipe));
            }
        }
    }
}
