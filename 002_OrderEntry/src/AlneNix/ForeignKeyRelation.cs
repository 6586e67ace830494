/*
 * Pairs a target key field with a from key field, keeping both FieldDef references as given.
 */
namespace AlneNix
{
    public class ForeignKeyRelation
    {
        public FieldDef TargetKeyField;
        public FieldDef FromKeyField;
        public ForeignKeyRelation(FieldDef targetKeyField, FieldDef fromKeyField)
        {
            TargetKeyField = targetKeyField;
            FromKeyField = fromKeyField;
        }
    }
}
