/*
 * Builds an area tree (country, province, two cities), reads it back as a flat list and as nested
 * node trees, and changes which areas are collected. SaveCollect also deletes the weather and
 * current-weather rows of every area that stops being collected. Rebuilding the tree deletes them
 * all. An area's Url acts as the weather city id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.SecondaryDB;
using RendaDex.Media.Model.Web;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class AreaDAOTests
    {
        static AreaModel Area(string id, int level, bool collect, params AreaModel[] children)
        {
            // ParentId is the id with its last character removed, so "cp1" gets parent "cp" and
            // the root "c" gets an empty parent.
            return new AreaModel { Id = id, ParentId = id.Substring(0, id.Length - 1), Name = id, DisplayName = "name " + id, Url = "url" + id,
                Level = level, CityX = "1", CityY = "2", ShouldCollect = collect, Children = children.ToList() };
        }

        // c (country) > cp (province) > cp1, cp2 (cities); only cp1 is collected.
        static readonly AreaModel Tree = Area("c", 0, false, Area("cp", 1, false, Area("cp1", 2, true), Area("cp2", 2, false)));

        /// <summary>
        /// Prints a node tree as id, then "*" when checked, then its children in parentheses. For
        /// example, "c(cp(cp1* cp2))" means only cp1 is checked.
        /// </summary>
        static string Describe(AreaModel area)
        {
            // AreaModel converts explicitly to ExtAreaTreeNodeModel, and ShouldCollect shows up as
            // Checked.
            var node = (ExtAreaTreeNodeModel)area;
            return node.Id + (node.Checked ? "*" : "") + (node.Children.Count == 0 ? "" : "(" + string.Join(" ", node.Children.Select(Describe)) + ")");
        }

        [Fact]
        public void BuildsTheAreaTreeFindsAreasAndSetsWhichAreCollected()
        {
            var dao = new AreaDAO();
            using (var connection = Db.Open())
            {
                Assert.True(dao.Build(Tree, connection));
                Assert.Equal(4, dao.Count(connection));
                Assert.Equal("c(cp(cp1* cp2))", Describe(dao.BuildTree(connection).Single()));

                // The unknown id "x" is ignored, so only the two cities come back. Each one keeps
                // its parent, display name, url, level, coordinates and collect flag.
                var found = dao.FindById(new List<string> { "cp1", "cp2", "x" }, connection).OrderBy(a => a.Id).ToList();
                Assert.Equal("cp1 cp name cp1 urlcp1 2 1 2 True,cp2 cp name cp2 urlcp2 2 1 2 False", string.Join(",", found.Select(a =>
                    string.Join(" ", a.Id, a.ParentId, a.DisplayName, a.Url, a.Level, a.CityX, a.CityY, a.ShouldCollect))));
                Assert.Equal("cp1", dao.FindByShouldCollect(true, connection).Single().Id);
                dao.SetCollect(new List<string> { "c", "cp" }, true, connection);
                // Only collected nodes appear in the collect tree: cp2 is dropped while its
                // checked parents remain.
                Assert.Equal("c*(cp*(cp1*))", Describe(dao.BuildCollectTree(connection).Single()));
                // This resets c and cp to not collected, so the following counts start again from
                // cp1 alone.
                dao.SetCollect(new List<string> { "c", "cp" }, false, connection);

                Assert.True(dao.SetCollect(new List<string> { "cp2" }, true, connection));
                Assert.Equal(new[] { "cp1", "cp2" }, dao.FindByShouldCollect(true, connection).Select(a => a.Id).OrderBy(s => s));
                // The call returns false because "x" matches no row. cp2 is still updated, as the
                // next assertion shows it among the uncollected areas.
                Assert.False(dao.SetCollect(new List<string> { "cp2", "x" }, false, connection));
                Assert.Equal(new[] { "c", "cp", "cp2" }, dao.FindByShouldCollect(false, connection).Select(a => a.Id).OrderBy(s => s));

                Assert.True(dao.Clear(connection));
                Assert.Equal(0, dao.Count(connection));
                Assert.Empty(dao.BuildTree(connection));
            }
        }

        [Fact]
        public void SaveCollectCollectsOnlyTheListedAreasAndDropsTheWeatherOfTheOthers()
        {
            var areas = new AreaDAO();
            var weather = new WeatherDAO();
            var current = new CurrentWeatherDAO();
            using (var connection = Db.Open())
            {
                areas.Build(Tree, connection);
                foreach (string city in new[] { "urlcp1", "urlcp2" })
                {
                    weather.Add(new WeatherModel { Id = Guid.NewGuid().ToString(), CityId = city, Date = DateTime.Today, CollectTime = DateTime.Now, IssueTime = DateTime.Now }, connection);
                    current.Add(new CurrentWeatherModel { Id = Guid.NewGuid().ToString(), CityId = city, Temperature = "20", CollectTime = DateTime.Now, IssueTime = DateTime.Now }, connection);
                }

                // cp and cp2 become exactly the collected set, and cp1 stops being collected. Only
                // the weather rows of cp1's city are deleted.
                Assert.True(areas.SaveCollect(new List<string> { "cp", "cp2" }, connection));
                Assert.Equal(new[] { "cp", "cp2" }, areas.FindByShouldCollect(true, connection).Select(a => a.Id).OrderBy(s => s));
                Assert.Equal("urlcp2", weather.LoadAll(connection).Single().CityId);
                Assert.Equal("urlcp2", current.LoadAll(connection).Single().CityId);

                // Building the tree again deletes every weather and current-weather row, even
                // those of collected areas.
                areas.Build(Tree, connection);
                Assert.Empty(weather.LoadAll(connection));
                Assert.Empty(current.LoadAll(connection));
                areas.Clear(connection);
            }
        }
    }
}
