using AlneNix;
using Xunit;

namespace Suite.Tests.AlneNix
{
    // SQL Server has no "update/delete <table> <alias>" form: the query analyzer rewrites the
    // statements that the slip and receivable screens send (SlipProcessor, ReceivableSlipForm,
    // DenpBatchProcessor) into the "update <alias> ... from <table> <alias>" form.
    public class QueryRewriteTests
    {
        private static DdlBuilder.QueryAnalyzer SqlServerQuery()
        {
            SqlBuilder db = new SqlBuilder("TQ");
            db.DBConnType = TDBConnType.MSSQLType;
            db.Info.DBConnType = TDBConnType.MSSQLType;
            db.SQL.Info = db.Info;
            return db.SQL.Query;
        }

        [Fact]
        public void Update_with_an_alias_becomes_update_from()
        {
            Assert.Equal("update ss set PSUMI='Z' from XSLIP ss where ss.KBAN=0",
                SqlServerQuery().ReSetUpdateBetu("update XSLIP ss set PSUMI='Z' where ss.KBAN=0"));
        }

        [Fact]
        public void Update_without_an_alias_stays_as_it_is()
        {
            Assert.Equal("update XSLIP set PSUMI='Z'", SqlServerQuery().ReSetUpdateBetu("update XSLIP set PSUMI='Z'"));
        }

        [Fact]
        public void Delete_with_an_alias_names_the_alias_before_from()
        {
            Assert.Equal("delete d from XDENP d where Exists(Select * From TW tw Where d.DID=tw.DID)",
                SqlServerQuery().ReMakeDeleteStr("delete From XDENP d where Exists(Select * From TW tw Where d.DID=tw.DID)"));
        }

        // On Oracle, PostgreSQL and DB2 an index belongs to the schema: a table given without one
        // has its index dropped by the bare index name.
        [Fact]
        public void An_index_of_a_table_without_a_schema_is_dropped_by_its_bare_name_on_Oracle()
        {
            SqlBuilder db = new SqlBuilder("TQ");
            db.DBConnType = TDBConnType.OracleType;
            db.Info.DBConnType = TDBConnType.OracleType;
            db.SQL.Info = db.Info;
            Assert.Equal("Drop Index XITEM1", db.SQL.Index.Drop(false, "XITEM", "XITEM1"));
        }

        // Oracle is given outer joins as a table list and the joined table's side of the
        // condition marked (+), as it is given inner joins.
        [Fact]
        public void A_left_join_on_Oracle_lists_the_joined_table_and_marks_its_side_of_the_condition()
        {
            SqlBuilder db = new SqlBuilder("TQ");
            db.DBConnType = TDBConnType.OracleType;
            db.Info.DBConnType = TDBConnType.OracleType;
            db.SQL.Info = db.Info;
            Assert.Equal("select s.CODE,i.NAME From XSLIP s,XITEM i Where (s.CODE=i.CODE(+)) and s.KBAN=0",
                db.SQL.MakeJoinSQLStr("select s.CODE,i.NAME", "From XSLIP s", new[] { "Left Join XITEM i On s.CODE=i.CODE" }, "where s.KBAN=0"));
        }

        [Fact]
        public void A_foreign_key_takes_the_fields_as_its_columns_and_references_the_given_table()
        {
            Assert.Equal("Alter Table XSLIP Add Constraint XSLIP_CODEBUMO foreign Key (CODE,BUMO) References XITEM(CODE,BUMO)",
                new SqlBuilder("TQ").SQL.Constraint.Add(TConstraintType.ForeignKey, "XSLIP", "XSLIP_CODEBUMO", "XITEM(CODE,BUMO)", "CODE,BUMO"));
        }

        [Fact]
        public void The_having_condition_without_its_keyword_keeps_its_first_characters()
        {
            string rest;
            Assert.Equal("(count(*) > 1)", new SqlBuilder("TQ").SQL.GetHavingStr("select A from T group by A having(count(*) > 1) order by A", false, out rest));
            Assert.Equal("order by A", rest);
        }

        [Fact]
        public void The_order_by_and_set_operator_texts_without_their_keywords_start_at_what_follows_them()
        {
            string rest;
            Assert.Equal("A desc", new SqlBuilder("TQ").SQL.GetOrderByStr("select A from T order by A desc", false, out rest));
            Assert.Equal("select B from U", new SqlBuilder("TQ").SQL.GetSetOperatorsStr("select A from T union select B from U", false, out rest));
        }
    }
}
