using BusinesEntities;
using DAL;
using System;
using System.Data;

namespace WebAPI
{
    public class ManagerControl
    {
        /// <summary>
        ///  Returns the manager with m's Id (Id, Name); m itself when none is found
        /// </summary>
        public ManagerInformation getManager(ManagerInformation m)
        {
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectManager");
            try
            {
                procedure.AddInputParameter("@Id", SqlDbType.Int, m.Id);

                DataSet dataSet = procedure.Execute();

                if ((dataSet.Tables.Count > 0) && (dataSet.Tables[0].Rows.Count > 0))
                {
                    DataRow row = dataSet.Tables[0].Rows[0];
                    return new ManagerInformation
                    {
                        Id = Convert.ToInt32(row[0]),
                        Name = row[1].ToString()
                    };
                }
                return m;
            }
            finally
            {
                procedure.Dispose();
            }
        }
    }
}
