using BusinesEntities;
using DAL;
using System;
using System.Data;

namespace WebAPI
{
    public class EmployeControl
    {
        /// <summary>
        ///  Returns the employee with e's Id (Id, Name, LastName); e itself when none is found
        /// </summary>
        public EmployeInformation getEmploye(EmployeInformation e)
        {
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectEmploye");
            try
            {
                procedure.AddInputParameter("@Id", SqlDbType.Int, e.Id);

                DataSet dataSet = procedure.Execute();

                if ((dataSet.Tables.Count > 0) && (dataSet.Tables[0].Rows.Count > 0))
                {
                    DataRow row = dataSet.Tables[0].Rows[0];
                    return new EmployeInformation
                    {
                        Id = Convert.ToInt32(row[0]),
                        Name = row[1].ToString(),
                        LastName = row[2].ToString()
                    };
                }
                return e;
            }
            finally
            {
                procedure.Dispose();
            }
        }
    }
}
