/*
 * A section item stores only a template tag, resolved to its template through the shared database
 * reference.
 */
namespace DeepExLink
{
    //WallItems vengono influenzati dalla sezione
    public class WallSectionItemDx : DeepExEntity
    {
        public string TemplateTag = "";

        public WallTemplateDx GetTemplate()
        {
            return DeepExEntity.dbRef.GetWallTemplateByTag(TemplateTag);
        }
    }
}
