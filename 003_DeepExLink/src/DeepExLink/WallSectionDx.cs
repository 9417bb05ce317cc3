using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
    /// <summary>
    /// Modulo che permette di definire una sezione di parete
    /// </summary>
    public class WallSectionDx : IUniqueKey
    {
        //Proprerties
        public int WallType = 4;
        public string Name = "WS001";
        public string Tag = "DEFAULT";
        public Vertex DimensionNominal = new Vertex(3, 0.5, 10);
        public bool isItemsIndependent = false;
        public bool hasAlternateForm = false;
        /// <summary>
        /// Items in chain order. AutoPositionItems and GetXOverlap depend on this order.
        /// </summary>
        public List<WallSectionItemDx> WallItems = new List<WallSectionItemDx>();

        //Metodi
        public int GetWallItemsCount()
        {
            return WallItems.Count;
        }
        /// <summary>
        /// This chains each item so that its start anchor touches the end anchor of the item before
        /// it. Every item's template must resolve.
        /// </summary>
        public void AutoPositionItems()
        {
            // An empty list leaves the section untouched.
            if (WallItems.Count < 1) return;//l elenco e vuoto non esegue nessuna oprrazione

            WallItems[0].Transform.Position = new Vertex(0, 0, 0);//il primo elemento viene impostato in posizione 000


            for (int i = 1; i < WallItems.Count; i++)
            {
                // For example, item 0 at origin with AnchorEnd (1,0,0), followed by an item whose
                // AnchorStart is (0,0,0), places that item at (1,0,0).
                WallItems[i].Transform.Position = WallItems[i-1].Transform.Position + WallItems[i-1].GetTemplate().AnchorEnd - WallItems[i].GetTemplate().AnchorStart;
            }
        }

        public Vertex GetReferencePoint()
        {
            if(WallItems.Count > 0)
            {
                // Only the first item's template sets the section's reference point.
                return WallItems[0].Transform.Position + WallItems[0].GetTemplate().ReferencePoint;
            }
            else
            {
                return new Vertex(0,0,0);
            }
        }

        public void ResetWall()
        {
            WallItems.Clear();
        }

        /// <summary>
        /// Returns how far item index overlaps the end of the item before it. For example, a
        /// previous item at x 0 with width 3 and this item at x 2.5 gives 0.5. Index 0 gives the
        /// negative of the first item's x, and an index past the end gives 0.
        /// </summary>
        public double GetXOverlap(int index)
        {
            /*
             * Questo metodo calcola la parte di moduli sovrapposti in due modi, il primo e quello che devi tirarti dietro gli scarti per i vari mooduli
             * il secondo modo permette di calcolare velocemente la dimensione del modulo evitando di portarmi dietro lo scarto
             * 
             * Poiche questo calcolo influenza la dimensione nominale del modulo per raggruppare le items devo tenere a memoria solo gli offset
             * 
             * inoltre di dimensione devo mantenere solo quella effettiva quindi il lavoro voiene diciamo semplificato
             */

            if (index > WallItems.Count - 1) return 0;
            if (index == 0) return (-WallItems[0].Transform.Position.x);

            //questo lo lascio scritto expanded per evitare le solite confusioni di graffe
            return
            (
                WallItems[index - 1].Transform.Position.x +
                WallItems[index - 1].GetTemplate().Dimension.x -
                WallItems[index].Transform.Position.x
            );
        }

        /// <summary>
        /// This is the plain sum of template widths. Overlaps are not subtracted.
        /// </summary>
        public double GetItemsSizeX()
        {
            double dimX = 0;
            foreach(WallSectionItemDx wsi in WallItems)
            {
                dimX += wsi.GetTemplate().Dimension.x;
            }
            return dimX;
        }

        /// <summary>
        /// Metodo obsoleto
        /// </summary>
        /// <param name="spacing"></param>
        public void SetSpacing(double spacing)
        {
            // Spacing and DimensionNominal.x are the same value.
            this.DimensionNominal.x = spacing;
        }
        /// <summary>
        /// Metodo obsoleto
        /// </summary>
        /// <returns></returns>
        public double GetSpacing()
        {
            return DimensionNominal.x;
        }
        public void AddWallItem(WallSectionItemDx item)
        {
            this.WallItems.Add(item);
        }

        public WallSectionItemDx GetWallItem(int index)
        {
            // Returns null for an index past the end of the list.
            if(index < this.WallItems.Count)
            {
                return this.WallItems[index];
            }
            else
            {
                return null;
            }
        }

        public string getTag()
        {
            return this.Tag;
        }
        public void setTag(string newKey)
        {
            Tag = newKey;
        }
        public string getName()
        {
            return this.Name;
        }
        public void setName(string newName)
        {
            this.Name = newName;
        }
    }
}
