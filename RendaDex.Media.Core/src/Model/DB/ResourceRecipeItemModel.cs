using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Material (a row of the resource_recipe_item table: one item of a resource recipe)
    /// </summary>
    public class ResourceRecipeItemModel
    {
        public string Id { get; set; }
        public string RecipeId { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public decimal Length { get; set; }
        public int Volume { get; set; }
        public string State { get; set; }
        public int Priority { get; set; }
        public string CheckUserId { get; set; }
        public DateTime CheckTime { get; set; }
        /// <summary>The user whose resource folder holds the item, taken from its path.</summary>
        public string UserName { get; set; }
    }
}
