/*
 * Article group that also holds its child nodes, so a whole group tree can be carried; SubItemList
 * starts null.
 */
using System;
using System.Collections.Generic;

namespace TorvoVel.Article.Implementation
{
    [Serializable]
    public class ArticleGroupNode : ArticleGroup, IArticleGroupNode
    {
        public List<IArticleGroupNode> SubItemList { get; set; }
    }
}
