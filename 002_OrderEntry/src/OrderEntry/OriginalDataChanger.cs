using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// オリジナルデータチェンジクラス: TranReadForm.WriteAll creates one on its write connection.
    /// Nothing in the files calls a member of it, so it only keeps that connection.
    /// </summary>
    public class OriginalDataChanger
    {
        public SqlBuilder Db;

        public OriginalDataChanger(SqlBuilder db)
        {
            Db = db;
        }
    }
}
