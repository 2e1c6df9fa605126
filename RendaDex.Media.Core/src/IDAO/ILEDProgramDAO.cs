/*
 * Declares data access for LED programs. A program's content is a plain string handled by its own
 * methods, keyed by program id. It is written, read and deleted separately from the
 * LEDProgramModel that Add, Modify and Delete handle.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// LED节目DAO接口
    /// </summary>
    public interface ILEDProgramDAO
    {
        string Add(LEDProgramModel model, DbConnection connection);

        LEDProgramModel FindById(string id, DbConnection connection);

        List<LEDProgramModel> FindAll(DbConnection connection);

        List<LEDProgramModel> FindByName(string name, DbConnection connection);

        bool Modify(LEDProgramModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        /// <summary>
        /// Content methods take the program id, not the model, so content can be changed without
        /// loading or saving the program record.
        /// </summary>
        bool AddProgramContent(string programId, string content, DbConnection connection);

        string FindProgramContent(string programId, DbConnection connection);

        bool DeleteProgramContent(string programId, DbConnection connection);
    }
}
