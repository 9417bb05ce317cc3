using System;
using System.Collections.Generic;
using System.Linq;
using ValriLix;
using ValriLix.sMath;

namespace DeepExLink
{
    /// <summary>
    /// Modulo che permette di definire un segmento di parete
    /// </summary>
    public class WallSegmentDx : DeepExEntity
    {

        //properties
        public string StartNodeTag = "-1";
        public string EndNodeTag = "-1";

        //1°metodo di utilizzo, utilizzo dei moduli con lunghezze nominali
        public List<WallSectionDx> LocalSectionList = new List<WallSectionDx>();
        public bool useSingleSection = false;
        public string DefaultSectionTag = "DEFAULT";
        public List<WallItemDx> ItemList = new List<WallItemDx>();
        public List<BracingLineDx> BraceLineList = new List<BracingLineDx>();
        public KeyManager itemKeyManager = new KeyManager();
        public KeyManager itemSecondaryKeyManager = new KeyManager();
        public ListManager itemListManager = new ListManager();
        public KeyManager braceLineKeyManager = new KeyManager();
        public ListManager braceLineListManager = new ListManager();

        public string ParentPerimeterTag = "FREE";

        //2° metodo di utilizzo inserimento della lunghezza
        public Vertex Dimension  = new Vertex(1,0.5,10);//quote nominale del muro, in caso di forzatura lunghezze vengono ridefinmite in lunghezza e sfalsate proporzionalmente
        //Metodo 3 overriding 
        //le dimensioni del muro vengono calcolate facendo il sum della dimansioni dei singoli muri, se il muro ha item.lenth = -1 allora viene considerato nel sum delle lunghezze
        public int Positioning = 0;//definisce se lo scarto delle item deve essere misurato della ascissa iniziale o dal finale, 0 = INIZIO, 1 = FINE;

        //support
        private bool PrefixesInitialized = false;
        
        /// <summary>
        /// Tag may not be set yet at construction. The first AddItem, SetSingleSection or
        /// AddSectionItemsIndividualy calls InitializePrefixes again, and after that item keys are
        /// Tag plus "_ITEM_".
        /// </summary>
        public WallSegmentDx()
        {
            itemKeyManager.KeyPrefix = Tag + "ITEM_";
            itemKeyManager.NamePrefix = "Item ";
            itemSecondaryKeyManager.KeyPrefix = Tag + "SEC_";
            itemSecondaryKeyManager.NamePrefix = "Secondary ";
            itemKeyManager.SufixCounterDigits = 1;
        }

        public void InitializePrefixes()
        {
            itemKeyManager.KeyPrefix = Tag + "_ITEM_";
            itemKeyManager.NamePrefix = "Item ";
            itemSecondaryKeyManager.KeyPrefix = Tag + "SEC_";
            itemSecondaryKeyManager.NamePrefix = "Secondary ";
            itemKeyManager.SufixCounterDigits = 1;
            PrefixesInitialized = true;
        }

        //metodi
        public List<WallItemDx> GetItemList()
        {
            // Returns a cloned list, so callers cannot change ItemList through it.
            return ListManager.CloneList(ItemList);
        }
        public void SetItemList()
        {
        }

        public void SetPrefixes(string main, string secondary)
        {
            itemKeyManager.NamePrefix = main;
            itemSecondaryKeyManager.NamePrefix = secondary;
        }

        public void SetNextItemValue(int main, int secondary)
        {
            itemKeyManager.SetNextIndex(main);
            itemSecondaryKeyManager.SetNextIndex(secondary);

        }

        /// <summary>
        /// Copies geometry and node tags from otherSegment. Item data and counters come across only
        /// when keepItems is false. Brace lines are replaced only when keepItems and
        /// keepBraceLineList are both false.
        /// </summary>
        public void UpdatePropertiesFrom(WallSegmentDx otherSegment, bool keepTag, bool keepItems, bool keepBraceLineList)
        {
            if (!keepTag)
            {
                Tag = otherSegment.Tag;
                Name = otherSegment.Name;
            }
            Transform = otherSegment.Transform.Copy();
            Dimension = otherSegment.Dimension.Clone();
            StartNodeTag = otherSegment.StartNodeTag;
            EndNodeTag = otherSegment.EndNodeTag;
            Positioning = otherSegment.Positioning;
            if (!keepItems)
            {
                useSingleSection = otherSegment.useSingleSection;
                // The counters are copied together with the cloned items, so new tags continue
                // after the copied ones.
                itemKeyManager.autoCounter = otherSegment.itemKeyManager.autoCounter;
                itemSecondaryKeyManager.autoCounter = otherSegment.itemSecondaryKeyManager.autoCounter;
                braceLineKeyManager.autoCounter = otherSegment.braceLineKeyManager.autoCounter;
                ItemList = ListManager.CloneList(otherSegment.ItemList);
                if (!keepBraceLineList)
                {
                    BraceLineList = ListManager.CloneList(otherSegment.BraceLineList);
                }
            }
        }

        /// <summary>
        /// Metodo per l aggiunta di moduli all interno del muro
        /// </summary>
        /// <param name="wi"></param>
        public bool AddItem(WallItemDx wi, bool keepTag)
        {
            // Prefixes are built on the first add, when Tag is known. This step runs before the
            // null check.
            if (!PrefixesInitialized)
            {
                InitializePrefixes();
            }
            if (wi == null) return false;
            if (!keepTag)
            {
                // When keepTag is false, the name and tag come from the item counter and replace
                // any tag already set on wi.
                itemKeyManager.SetNextNameAndTagTo(wi);
            }
            itemListManager.AddItem(ItemList, wi);
            return true;

        }


        public bool AddBraceLine(BracingLineDx bl, bool keepTag)
        {
            if (bl == null) return false;
            if (!keepTag)
            {
                braceLineKeyManager.SetNextNameAndTagTo(bl);
            }
            braceLineListManager.AddItem(BraceLineList, bl);
            return true;

        }
        
        /// <summary>
        /// Switches to a single module. All earlier items are dropped and the counter restarts, so
        /// the one item gets the first generated tag.
        /// </summary>
        public void SetSingleSection(String tag)
        {
            if (!PrefixesInitialized)
            {
                InitializePrefixes();
            }
            useSingleSection = true;
            DefaultSectionTag = tag;
            //rimuoviamo tutti i moduli che potevamo avere prima e aggiuuinamo il default
            itemListManager.Reset(ItemList);
            itemKeyManager.ResetCounter();
            
            WallItemDx wi = new WallItemDx()
            {
                Tag = "WI_" + tag,
                SectionTag = tag
            };
            // This overwrites the "WI_" tag set in the initializer.
            itemKeyManager.SetNextNameAndTagTo(wi);
            itemListManager.AddItem(ItemList, wi);
        }

        public void SortItemListByPosition()
        {
            // Sorting changes indexes, so the manager's cache must be reset afterwards.
            ItemList.Sort((WallItemDx p1, WallItemDx p2) => p1.Transform.Position.x.CompareTo(p2.Transform.Position.x));
            itemListManager.ResetCache(ItemList);
        }

        /// <summary>
        /// Rebuilds ItemList by tiling section tag along Dimension.x. Each panel chains to the
        /// previous one as RELATIVE_TO_PREVIOUS, and only the first panel is absolute. The section
        /// must exist.
        /// </summary>
        public void AutoComplete(String tag, bool resetCounters, bool useAlternateNamingForSecondary)
        {
            useSingleSection = false;
            itemListManager.Reset(ItemList);
            if (resetCounters)
            {
                itemKeyManager.ResetCounter();
                itemSecondaryKeyManager.ResetCounter();
            }
            WallSectionDx ws = DeepExEntity.dbRef.GetWallSectionByTag(tag);
            double ws_x = ws.DimensionNominal.x;
            // The count is truncated, so any remainder stays empty. For example, length 10 with
            // sections of 3 gives 3 modules covering 9.
            int count = (int)(Dimension.x / ws_x);//si perde la frazione che verra gestita con un elemento apposito, rendendo quasi perfeatta la divisione

            WallItemDx lastItem = null;//variabile che tiene memeoria dell ultimo inserimento
            bool isAlternate = false;//variabile di suporto per il calcolo del alternate

            // Shifting by the negative reference x puts the section's reference point on the
            // insertion point.
            double startOffset = -ws.GetReferencePoint().x;//controlla se l item ha una posizione non centrata dell origine, si suppone che il primo modulo abbia lo stesso reference point

            //la costruzione potrebbe essere semplificata
            if (ws.isItemsIndependent)
            {
                // The first call adds two leading copies of section item 1. Element [1] is the
                // right copy, and the chain continues from it. A section of fewer than two items
                // gets no copies and keeps the offset of its reference point.
                lastItem = AddSectionItemsIndividualy(Vertex.Zero(), ws, ref lastItem, useAlternateNamingForSecondary, true).ElementAtOrDefault(1);
                //turtle: questa e davvero singolare
                //aggiungo l altezza dello scarto della sezione e l altezza della sezione per aggiustare il punto di partenza
                if (lastItem != null) startOffset = lastItem.Dimension.x + lastItem.Transform.Position.x * 3;
            }

            for (int i = 0; i < count; i++)
            {
                Vertex insPnt = new Vertex(i * ws_x + startOffset, 0);//il discorso dello scarto rispetto all origine non necessita di gestione

 
                if (ws.isItemsIndependent)//gestione degli items indipendenti
                {
                    lastItem = AddSectionItemsIndividualy(insPnt, ws, ref lastItem, useAlternateNamingForSecondary, false)[0];
                }
                else
                {
                    WallItemDx nextPanel = new WallItemDx() { SectionTag = tag };
                    nextPanel.Transform.Position = insPnt;
                    nextPanel.SetFromSectionAndHeight(insPnt, ws, 0, false, Dimension.z);

                    //HyperTailing
                    if (lastItem == null)
                    {
                        // The first panel is absolute. UpdatePositions places it at
                        // RelativePosition.
                        nextPanel.isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART;
                        if (i == 0)
                        {
                            // RelativePosition.x carries startOffset so the absolute placement
                            // keeps the shift.
                            nextPanel.RelativePosition.x = startOffset;//per evitare misaligning di moduli con offset x serve aggiungerlo al primo
                        }
                    }
                    else
                    {
                        // RELATIVE_TO_PREVIOUS stores the gap after the previous panel's end. For
                        // example, a previous panel at 0 with width 3 and this one at 3 gives x 0.
                        nextPanel.isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_PREVIOUS;
                        nextPanel.RelativeItemTag = lastItem.Tag;
                        nextPanel.RelativePosition = nextPanel.Transform.Position - lastItem.Transform.Position;
                        nextPanel.RelativePosition.x -= lastItem.Dimension.x;
                    }
                    // The flag alternates per module only when the section has an alternate form,
                    // and it starts as false.
                    nextPanel.isAlternate = isAlternate;

                    // lastItem is set before AddItem, but the tag is assigned inside AddItem. The
                    // next iteration reads lastItem.Tag after that has happened.
                    lastItem = nextPanel;
                    this.AddItem(nextPanel, false);
                }

                //Gestiamo switch alternate
                if (ws.hasAlternateForm)
                {
                    isAlternate = !isAlternate;
                }
            }
        }

        /// <summary>
        /// Same tiling as AutoComplete, but it keeps edgeOffset free at both ends and places one
        /// module more than fit.
        /// </summary>
        public void AutoComplete_DK(string tag, bool resetCounters, bool useAlternateNamingForSecondary, double edgeOffset)
        {
            useSingleSection = false;
            itemListManager.Reset(ItemList);//resettiamo il comportamento di tutte le liste
            if (resetCounters)
            {
                itemKeyManager.ResetCounter();
                itemSecondaryKeyManager.ResetCounter();
            }
            WallSectionDx ws = DeepExEntity.dbRef.GetWallSectionByTag(tag);
            double ws_x = ws.DimensionNominal.x;
            //casting a int rappresenta un rinudamento alla unita inferiore cio significa che ne posso mettere al massimo quanti ne entrano nello spazio disponibile.
            //se cmq gli elementi in principio superano le dimensioni non causo nessun problema
            //dobbiamo metterne uno in più
            int count = (int)((Dimension.x - 2 * edgeOffset) / ws_x);

            WallItemDx lastItem = null;//variabile che tiene memeoria dell ultimo inserimento
            bool isAlternate = false;//variabile di suporto per il calcolo del alternate

            double startOffset = -ws.GetReferencePoint().x + edgeOffset;//controlla se l item ha una posizione non centrata dell origine, si suppone che il primo modulo abbia lo stesso reference point
            //Il wall non presuppone nessun offset di wallItem nella sua pianta
            //la costruzione potrebbe essere semplificata
            if (ws.isItemsIndependent)//eseguiamo la stessa operazioni per il calcolo degli items indipendenti
            {
                lastItem = AddSectionItemsIndividualy(Vertex.Zero(), ws, ref lastItem, useAlternateNamingForSecondary, true).ElementAtOrDefault(1);
                //turtle: questa e davvero singolare
                //aggiungo l altezza dello scarto della sezione e l altezza della sezione per aggiustare il punto di partenza
                if (lastItem != null) startOffset = lastItem.Dimension.x + lastItem.Transform.Position.x * 3;
            }

            for (int i = 0; i < count + 1; i++)//DK Wide
            {
                Vertex insPnt = new Vertex(i * ws_x + startOffset, 0);//il discorso dello scarto rispetto all origine non necessita di gestione

                if (ws.isItemsIndependent)//eseguiamo la stessa operazioni per il calcolo degli items indipendenti
                {
                    lastItem = AddSectionItemsIndividualy(insPnt, ws, ref lastItem, useAlternateNamingForSecondary, false)[0];
                }
                else
                {
                    WallItemDx nextPanel = new WallItemDx() { SectionTag = tag };
                    nextPanel.Transform.Position = insPnt;
                    nextPanel.SetFromSectionAndHeight(insPnt, ws, 0, false, Dimension.z);

                    //HyperTailing
                    if (lastItem == null)
                    {
                        nextPanel.isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART;
                        if(i ==0)
                        {
                            nextPanel.RelativePosition.x = startOffset;//per evitare misaligning di moduli con offset x serve aggiungerlo al primo
                        }                        
                    }
                    else
                    {
                        nextPanel.isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_PREVIOUS;
                        nextPanel.RelativeItemTag = lastItem.Tag;
                        nextPanel.RelativePosition = nextPanel.Transform.Position - lastItem.Transform.Position;
                        nextPanel.RelativePosition.x -= lastItem.Dimension.x;
                    }
                    nextPanel.isAlternate = isAlternate;

                    lastItem = nextPanel;
                    this.AddItem(nextPanel, false);
                }

                //Gestiamo switch alternate
                if (ws.hasAlternateForm)
                {
                    isAlternate = !isAlternate;
                }
            }
        }

        //utile metodo che permette la possibilita di scegliere se utilizzare la rubrica secondaria
        private void nameSecondaryItem(WallItemDx newItem, bool useAlternateNamingForSecondary)
        {
            if (useAlternateNamingForSecondary)
            {
                itemSecondaryKeyManager.SetNextNameAndTagTo(newItem);
            }
            else
            {
                itemKeyManager.SetNextNameAndTagTo(newItem);
            }
        }

        /// <summary>
        /// Adds the items of one section module and returns them. With isFirstItem it adds two
        /// copies of item 1 instead. lastItem is updated through ref for chaining.
        /// </summary>
        public List<WallItemDx> AddSectionItemsIndividualy(Vertex pos, WallSectionDx ws, ref WallItemDx lastItem, bool useAlternateNamingForSecondary, bool isFirstItem)
        {
            if (!PrefixesInitialized)
            {
                InitializePrefixes();
            }
            List<WallItemDx> ls = new List<WallItemDx>();
            WallItemDx bigTailItem = null;//viene inserito un autoposizionamento dell elemeto più lungo

            //per il calcolo del reference tail controlliamo se l wallSectionItem è il primo, non e possibile effetuato il controllo con lastItem = null, questo lavoro per tutti i
            //WallSecionItem sucessivi
            if (isFirstItem)
            {
                //in sto caso non ha senso fare then, perche passa il then ha sempre due componenti
                if(ws.GetWallItemsCount() < 2)
                {
                    return ls;
                }
                double o1 = ws.GetXOverlap(1);
                double t_x = ws.WallItems[1].GetTemplate().Dimension.x;

                //34-18=16
                WallItemDx i1 = new WallItemDx() { SectionTag = ws.Tag, isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART };

                i1.SetFromSectionAndHeight(Vertex.Zero(), ws, 1, true, Dimension.z);
                // Example with o1 16 and t_x 18: 16 / 2 - 18 = -10 for the left copy, and the
                // right copy sits at -8.
                i1.Transform.Position.x = (o1 / 2) - t_x;//34-18=16 / 2 =8-18 = -10
                // Both copies are absolute, so their whole position is stored as RelativePosition.
                i1.RelativePosition = i1.Transform.Position.Clone();//in sto caso relative position sta tutto nella posizione
                nameSecondaryItem(i1, useAlternateNamingForSecondary);
                ls.Add(i1);
                itemListManager.AddItem(ItemList, i1);

                WallItemDx i2 = new WallItemDx() { SectionTag = ws.Tag, isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART };
                i2.SetFromSectionAndHeight(Vertex.Zero(), ws, 1, true, Dimension.z);
                i2.Transform.Position.x = -(o1 / 2);
                i2.RelativePosition = i2.Transform.Position.Clone();
                nameSecondaryItem(i2, useAlternateNamingForSecondary);
                ls.Add(i2);
                itemListManager.AddItem(ItemList, i2);

                lastItem = i2;
                return ls;//non abbia secondo giro di wsi quindi ritorniamo la lista
            }
            //Esegui questo metodo per tutti gli altri wsi
            for (int j = 0; j < ws.GetWallItemsCount(); j++)
            {
                WallItemDx wi = new WallItemDx() { SectionTag = ws.Tag };//deve partire da zero in quanto modulo di base
                // Only item 0 of a module takes a main tag. The others are named by
                // nameSecondaryItem.
                if (j == 0)
                {
                    bigTailItem = wi;
                    itemKeyManager.SetNextNameAndTagTo(wi);
                }
                else
                {
                    nameSecondaryItem(wi, useAlternateNamingForSecondary);
                }
                wi.Transform.Position = pos;
                
                // This replaces the position set above with pos plus the item's offset inside the
                // section.
                wi.SetFromSectionAndHeight(pos, ws,j, true, Dimension.z);

                if (lastItem == null)
                {
                    wi.isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART;
                    wi.RelativePosition = wi.Transform.Position.Clone();
                }
                else
                {
                    wi.isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_PREVIOUS;//le items indepentendi hanno bisogno di utilizzare il tiling con i moduli aggiuntivi
                    wi.RelativeItemTag = lastItem.Tag;
                    wi.RelativePosition = wi.Transform.Position - lastItem.Transform.Position;
                    // The tail is the distance between the two origins minus the previous item's
                    // width.
                    wi.RelativePosition.x -= lastItem.Dimension.x;//per calcolare il tail, si calcola la distanza geometrica tra i due Items e poi si toglie la dimensione dell item precedente
                }

                itemListManager.AddItem(ItemList, wi);
                ls.Add(wi);
                // After item 0, every later item chains to item 0 of this module. Item 0 itself
                // chains to the incoming lastItem.
                lastItem = bigTailItem;
            }
            lastItem = bigTailItem;
            return ls;
        }

        /// <summary>
        /// Metodo stabilito per la verifica dei tag, poiche potrebbero scwambiarsi i tag da maxyDraw se ad esempio abbiamo avuto errori di allineamento
        /// </summary>
        public int AuditItems()
        {
            int errors = 0;
            foreach (WallItemDx wallItem in ItemList)
            {
                if (wallItem.isRelativeTo != dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART && wallItem.isRelativeTo != dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTEND)//se e uno dei tre caso purtroppo devo controllare se il tag del modulo di referenza snon e cancellato
                {
                    if (GetItemByTag(wallItem.RelativeItemTag) == null)
                    {
                        wallItem.RelativePosition = wallItem.Transform.Position.Clone();
                        wallItem.isRelativeTo = dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART;
                        errors++;
                    }
                    #region NecessitaVisto che il modulo potrebbe cambiare tipologia
                    if (wallItem.GetWallSection() == null)
                    {
                        wallItem.isDisabled = true;
                        errors++;
                    }
                    #endregion
                }
            }
            return errors;
        }

        /// <summary>
        /// AuditItems runs first, so every relative item found below has an existing parent.
        /// </summary>
        public void UpdatePositions()
        {
            AuditItems();

            // Single-section segments keep their stored positions.
            if (useSingleSection) return;//non e detto che nel futuro faccia + cosa per le walls che usano le singleFunction
            // Items are processed in list order. A dependent item uses its parent's position as it
            // stands at that moment, so parents should come first.
            foreach (WallItemDx wallItem in ItemList)
            {
                //parte relativa al calcolo delle nuove quote x in base al wallTag selezionato
                Vertex wallItemDim = wallItem.GetDimensions();
                if(wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTSTART)//nel caso la posizione sia assoluta, assegnamo dimmettamente le quote rispetto all'origine
                {
                    wallItem.Transform.Position.x = wallItem.RelativePosition.x;
                    wallItem.Transform.Position.y = wallItem.RelativePosition.y;
                    wallItem.Transform.Position.z = wallItem.RelativePosition.z;
                }
                else if(wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_SEGMENTEND)//Posizione relativa al muro, partendo dalla fine
                {
                    // For example, length 10, RelativePosition.x 1 and item width 3 give x = 6.
                    wallItem.Transform.Position.x = Dimension.x - wallItem.RelativePosition.x - wallItemDim.x; //lenght - itemLenght - distPos
                    wallItem.Transform.Position.y = wallItem.RelativePosition.y;
                    wallItem.Transform.Position.z = wallItem.RelativePosition.z;
                }
                else//posizione relativa a di un altro muro
                {
                    //prima vede a che lato si trova
                    //se e x rel sx -> mi trovo parent coord + (rPos.x - item.lenght)
                    //se e x rel e dx
                    //se e y rel sx
                    // -- ... vari casi
                    WallItemDx parentItem = GetItemByTag(wallItem.RelativeItemTag);

                    Vertex parentItemDim = parentItem.GetDimensions();//compariamo le dimensioni di entrambi

                    // This base is the parent position plus the stored offset. Each mode below
                    // then adjusts one axis, and other modes keep the base unchanged.
                    Vertex parentItemPos = parentItem.Transform.Position + wallItem.RelativePosition;//ottiamo la posizione del parentItem spostato con l offset
                    if(wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_PREVIOUS)
                    {
                        if (wallItem.isManuallyModified)
                        {//WallItem mantiene suo spostamento dopo l aggiornamento
                            parentItemPos.x += parentItemDim.x;
                        }
                        else
                        {
                            parentItemPos.x += parentItemDim.x;
                        }
                    }
                    else
                        if(wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_NEXT)
                    {
                        // RELATIVE_TO_NEXT places the item before the parent, ending at the
                        // parent's origin plus the offset.
                        parentItemPos.x -= wallItemDim.x;
                    }
                        else if(wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_OUTSIDE)
                    {
                        parentItemPos.y += parentItemDim.y;
                    }
                    else if(wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_INSIDE)
                    {
                        parentItemPos.y -= wallItemDim.y;
                    }
                    else if (wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_OVER)
                    {
                        parentItemPos.z += parentItemDim.z;
                    }
                    else if (wallItem.isRelativeTo == dxTypes.wallItemPosition.RELATIVE_TO_BELLOW)
                    {
                        parentItemPos.z -= parentItemDim.z;
                    }

                    //injection
                    wallItem.Transform.Position = parentItemPos;
                    
                }


            }
        }

        public Vertex TransformLocalCoordsToWorld(Vertex ver)
        {
            // This is the inverse of TransformWorldCoordsToLocal: rotate by 90 minus the azimuth,
            // then translate.
            Vertex rotatedVertex = Vertex.RotateDeg2D(ver, 90 - Transform.Rotation.x);


            return Transform.Position + rotatedVertex;
        }
        public Vertex TransformWorldCoordsToLocal(Vertex ver)
        {
            Vertex rotatedVertex = ver - Transform.Position;
            Vertex rotatedVertex2 = Vertex.RotateDeg2D(rotatedVertex, Transform.Rotation.x - 90);
            return rotatedVertex2;
        }

        /// <summary>
        /// Parameters map to axes as length to z, width to x and thickness to y. This differs from
        /// SetupWallByNodeAndAzimuth.
        /// </summary>
        public void SetWallDimensions(double length, double width, double thickness)
        {
            Dimension.x = width;
            Dimension.y = thickness;
            Dimension.z = length;
        }

        public void SetupWallByNodeAndAzimuth(Vertex startPoint, double azimuth, double lengthAlongWall, double thickness, double depth)
        {
            Transform.Position = new Vertex(startPoint.x, startPoint.y, startPoint.z);
            Transform.Rotation = new ObjectRotation(azimuth, 0, 0);

            // Here the length along the wall goes to x, which GetEndPoint uses.
            Dimension.x = lengthAlongWall;
            Dimension.y = thickness;
            Dimension.z = depth;
        }

        public void SetNodeTags(string startNodeTag, string endNodeTag)
        {
            this.StartNodeTag = startNodeTag;
            this.EndNodeTag = endNodeTag;
        }

        //panel methods

        public List<Vertex> GetAllItemsReferencePoint(List<int> typeFilter, bool filterByElevation, double elevation, bool useRelativeElevations)
        {
            List<Vertex> vertexList = new List<Vertex>();
            double relativeElevation = Transform.Position.z;

            if (useRelativeElevations)
            {
                // With relative elevations, the segment's own z is treated as 0.
                relativeElevation = 0;
            }

            if (useSingleSection)
            {
                //il metodo intero potrebbe inoltre essere semplificato per il caso di muro ad Item singolo
                if (ItemList.Count > 0)
                {
                    WallItemDx activeItem = ItemList[0];


                    bool validItem = true;

                    if (typeFilter != null)
                    {
                        // In this branch a non-null empty typeFilter excludes the item. In the
                        // multi-item branch an empty filter accepts all.
                        if (!typeFilter.Contains(activeItem.GetWallSection().WallType)) validItem = false;
                    }

                    if (filterByElevation)
                    {
                        // The item is kept when top >= elevation >= top minus depth.
                        if (activeItem.Transform.Position.z + relativeElevation >= elevation && (activeItem.Transform.Position.z - activeItem.GetDimensions().z + relativeElevation <= elevation))
                        {
                            //do nothing
                        }
                        else
                        {
                            validItem = false;
                        }
                    }

                    Vertex wallSectionReferencePoint = activeItem.GetWallSection().GetReferencePoint();

                    if (validItem)
                    {
                        double sectionLength = activeItem.GetWallSection().GetItemsSizeX();
                        // Only whole sections count. For example, length 10 with a section size of
                        // 3 gives 3 points spaced 3 apart.
                        int count = (int)(Dimension.x / sectionLength);
                        for (int j = 0; j < count; j++)
                        {
                            Vertex wallOffset = new Vertex(j * sectionLength, 0);
                            Vertex wallItemPosition = wallOffset + wallSectionReferencePoint;

                            vertexList.Add(wallItemPosition);
                        }
                    }
                }
            }
            else
            {
                foreach (WallItemDx activeItem in ItemList)
                {
                    bool validItem = false;
                    if (typeFilter != null)
                    {
                        if (typeFilter.Count > 0) //se il tag filter = null non debbo filtrare
                        {
                            if (typeFilter.Contains(activeItem.GetWallSection().WallType)) validItem = true;
                        }
                        else validItem = true;
                    }
                    else validItem = true;

                    if (filterByElevation)
                    {
                        //oltre a vedere se nella fascia tro anche se invade una 
                        double minWallQuote = activeItem.Transform.Position.z + relativeElevation - activeItem.GetDimensions().z;
                        if ((activeItem.Transform.Position.z + relativeElevation >= elevation && minWallQuote <= elevation))
                        {
                            //do nothing
                        }
                        else
                        {
                            validItem = false;
                        }
                    }

                    Vertex wallSectionReferencePoint = activeItem.GetWallSection().GetReferencePoint();
                    if (validItem)
                    {
                        // This is in segment-local coordinates, with no segment transform applied.
                        Vertex wallItemPosition = activeItem.Transform.Position + wallSectionReferencePoint;

                        vertexList.Add(wallItemPosition);
                    }
                }
            }
            return vertexList;
        }

        public int GetIndexOfItem(string tag)
        {
            return ListManager.GetTagIndex<WallItemDx>(ItemList, tag);
        }
        public WallItemDx GetItemByTag(string tag)
        {
            return (WallItemDx)itemListManager.GetItemByTag(ItemList, tag);
        }

        public WallItemDx GetItemByIndex(int index)
        {
            return (WallItemDx)itemListManager.GetItemByIndex(ItemList, index);
        }

        /// <summary>
        /// Lists only direct dependents, by exact tag match.
        /// </summary>
        public List<WallItemDx> GetRelatedItemsByTag(string tag)
        {
            List<WallItemDx> RelatedItemsList = new List<WallItemDx>();
            foreach (WallItemDx wi in ItemList)
            {
                if (wi.RelativeItemTag == tag)
                {
                    RelatedItemsList.Add(wi);
                }
            }
            return RelatedItemsList;
        }

        public Vertex GetStartPoint()
        {
            return Transform.Position;
        }
        public Vertex GetEndPoint()
        {
            double[] pnt = new double[] { Transform.Position.x, Transform.Position.y };
            // This is a plan point: start plus Dimension.x along the azimuth. The result has no z.
            double[] tPnt = CoGo.ThemeliodesA(pnt, Util.DegToRad(Transform.Rotation.x), Dimension.x);

            Vertex ver = new Vertex(tPnt[0], tPnt[1]);

            return ver;
        }

        public double GetLength()
        {
            return Dimension.z;
        }
        public double GetWidth()
        {
            return Dimension.x;
        }
        public double GetThickness()
        {
            return Dimension.y;
        }

        public BracingLineDx GetBraceLineByTag(string tag)
        {
            return (BracingLineDx)braceLineListManager.GetItemByTag(BraceLineList, tag);
        }
    }
}
