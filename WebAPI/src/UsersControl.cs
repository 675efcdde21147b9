/*
 * Handles user login, lookup, creation and password changes through stored procedures run by
 * ProcedureExecutor. Login fetches the user row by email and checks the given password with BCrypt
 * against the stored hash; AddUsers and changePassword hash new passwords with PasswordHashing
 * before sending them. The lookup methods map rows from one shared column layout (indices 0 to 11)
 * into User objects. They fill ManagerInf and EmployeInf through ManagerControl and
 * EmployeControl, or use empty objects when the related id column is blank. Read methods rethrow
 * exceptions, while write methods return the exception message as their result string.
 */
using BusinesEntities;
using DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace WebAPI
{
    public class UsersControl
    {
        #region logIn

        /// <summary>
        ///  Acceed for users with passws
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public User LogIn(string userName, string password)
        {
            DataTable user = new DataTable();
            ProcedureExecutor procedure = new ProcedureExecutor("sp_loginEmployeeOrManager");

            try
            {
                // Only the email is sent; the password never reaches the procedure and is checked
                // below against the stored hash.
                procedure.AddInputParameter("@Email", SqlDbType.VarChar, userName);

                DataSet dataSet = procedure.Execute();

                if ((dataSet.Tables.Count > 0) && (dataSet.Tables[0].Rows.Count > 0))
                {
                    user = dataSet.Tables[0];

                    if (user.Rows.Count > 0)
                    {
                        // Column 4 of the first row holds the BCrypt hash. Verify hashes the given
                        // password with the salt embedded in that hash, so a wrong password and an
                        // unknown email both end in a null return.
                        if (BCrypt.Net.BCrypt.Verify(password, user.Rows[0][4].ToString()))
                        {
                            // userMapp reads columns 0 to 6 in the login procedure's layout, which
                            // differs from the layout the lookup methods below use.
                            return userMapp(user);
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                procedure.Dispose();
            }
        }

        #endregion logIn

        #region users

        /// <summary>
        ///  Returns managers centers user-ids needed for login
        /// </summary>
        /// <param name="managerId"></param>
        /// <returns></returns>

        public string getManagerCenter(int managerId)
        {
            string centers = "";
            DataTable managerDt = new DataTable();
            DataTable temCenterId = new DataTable();
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectWorkCenterId");

            try
            {
                procedure.AddInputParameter("@ManagerId", SqlDbType.Int, managerId);

                DataSet dataSet = procedure.Execute();

                // The procedure must return two result sets: the first confirms the manager row
                // and the second lists its centre ids, which are read from Tables[1].
                if ((dataSet.Tables.Count > 0) && (dataSet.Tables[0].Rows.Count > 0))
                {
                    managerDt = dataSet.Tables[0];
                    temCenterId = dataSet.Tables[1];

                    if (managerDt.Rows.Count > 0)
                    {
                        // Each centre id is appended up to its first apostrophe, so ids 12' and 7'
                        // give 127. An id without an apostrophe makes sumaAdd return an empty
                        // string, which resets everything gathered so far.
                        foreach (DataRow centerId in temCenterId.Rows)
                        {
                            centers = sumaAdd(centers, centerId[0].ToString());
                        }
                        return centers;
                    }
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                procedure.Dispose();
            }
            return null;
        }

        /// <summary>
        ///  create or update users
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public string AddUsers(User item)
        {
            ProcedureExecutor procedure = new ProcedureExecutor("sp_insert_or_updateUsers");
            try
            {
                procedure.AddInputParameter("@EmployeId", SqlDbType.Int, item.EmployeId);
                procedure.AddInputParameter("@ManagerId", SqlDbType.Int, item.ManagerId);
                procedure.AddInputParameter("@Email", SqlDbType.VarChar, item.Email);
                // The password is always hashed here, so item.Password must hold plain text;
                // passing a stored hash would save a hash of that hash.
                procedure.AddInputParameter("@Password", SqlDbType.VarChar, PasswordHashing(item.Password));
                procedure.AddInputParameter("@Active", SqlDbType.Int, item.Active);
                procedure.AddInputParameter("@Role", SqlDbType.Int, item.Role);
                procedure.AddInputParameter("@UserId", SqlDbType.Int, item.Id);

                // The result is the executor's status string, or the exception message from the
                // catch.
                return procedure.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public User getUserById(string userId)
        {
            User user = new User();
            EmployeControl employeControl = new EmployeControl();
            ManagerControl managerControl = new ManagerControl();
            EmployeInformation employe = new EmployeInformation();
            ManagerInformation manager = new ManagerInformation();
            DataTable dt = new DataTable();
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectUserInf");

            try
            {
                // userId arrives as text and is parsed first; a non-numeric value throws a
                // FormatException, which the catch rethrows.
                procedure.AddInputParameter("@UserId", SqlDbType.Int, Int32.Parse(userId));

                DataSet dataSet = procedure.Execute();

                if ((dataSet.Tables.Count > 0) && (dataSet.Tables[0].Rows.Count > 0))
                {
                    dt = dataSet.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // Layout of sp_selectUserInf by index: 0 user id; 1 and 2 the employee and
                        // manager ids used for lookup; 3 email; 4 hash; 5 and 6 the user's
                        // nullable EmployeId and ManagerId; 7 active; 8 role; 9 and 10 employee
                        // first and last name; 11 manager name.
                        user.Id = Int32.Parse(dt.Rows[0][0].ToString());
                        user.EmployeId = dt.Rows[0][5].ToString() == "" ? (int?)null : Int32.Parse(dt.Rows[0][5].ToString());
                        user.ManagerId = dt.Rows[0][6].ToString() == "" ? (int?)null : Int32.Parse(dt.Rows[0][6].ToString());
                        user.Email = dt.Rows[0][3].ToString();
                        user.Password = dt.Rows[0][4].ToString();
                        user.Active = Int32.Parse(dt.Rows[0][7].ToString());
                        user.Role = Int32.Parse(dt.Rows[0][8].ToString());

                        // Columns 2 and 1 are parsed without an empty check, so they must hold
                        // numbers even when the user has no manager or employee link in columns 6
                        // and 5.
                        manager.Id = Int32.Parse(dt.Rows[0][2].ToString());
                        manager.Name = dt.Rows[0][11].ToString();

                        employe.Id = Int32.Parse(dt.Rows[0][1].ToString());
                        employe.Name = dt.Rows[0][9].ToString();
                        employe.LastName = dt.Rows[0][10].ToString();

                        //creates instance of employe or manager
                        //if the user dosent have an employe or manager instanced
                        //it assigns an empty set otherwise it assigns the found value

                        if (dt.Rows[0][6].ToString() == "")
                            user.ManagerInf = new ManagerInformation();
                        else
                            user.ManagerInf = managerControl.getManager(manager);

                        // The employee link is tested on column 5, just as the manager link is
                        // tested on column 6. getEmploye is called with the partly filled object
                        // (id, name, last name) only when that link is set.
                        if (dt.Rows[0][5].ToString() == "")
                            user.EmployeInf = new EmployeInformation();
                        else
                            user.EmployeInf = employeControl.getEmploye(employe);

                        return user;
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                procedure.Dispose();
            }
            return null;
        }

        /// <summary>
        /// gets users based on their role
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public List<User> getUsersByRole(string role)
        {
            List<User> users = new List<User>();
            EmployeControl employeControl = new EmployeControl();
            ManagerControl managerControl = new ManagerControl();
            EmployeInformation employe = new EmployeInformation();
            ManagerInformation manager = new ManagerInformation();
            DataTable dt = new DataTable();
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectUserByRole");

            try
            {
                // role is parsed from text before binding, so "2" becomes the int 2.
                procedure.AddInputParameter("@Role", SqlDbType.Int, Int32.Parse(role));

                DataSet dataSet = procedure.Execute();

                // With no rows the method falls through to return null, not an empty list.
                if ((dataSet.Tables.Count > 0) && (dataSet.Tables[0].Rows.Count > 0))
                {
                    dt = dataSet.Tables[0];
                    foreach (DataRow row in dt.Rows)
                    {
                        // A new User is built for each row, but the manager and employe objects
                        // declared above are reused: their fields are overwritten on every
                        // iteration before being passed to getManager and getEmploye.
                        User user = new User();

                        user.Id = Int32.Parse(row[0].ToString());
                        user.EmployeId = row[5].ToString() == "" ? (int?)null : Int32.Parse(row[5].ToString());
                        user.ManagerId = row[6].ToString() == "" ? (int?)null : Int32.Parse(row[6].ToString());
                        user.Email = row[3].ToString();
                        user.Password = row[4].ToString();
                        user.Active = Int32.Parse(row[7].ToString());
                        user.Role = Int32.Parse(row[8].ToString());

                        manager.Id = Int32.Parse(row[2].ToString());
                        manager.Name = row[11].ToString();

                        employe.Id = Int32.Parse(row[1].ToString());
                        employe.Name = row[9].ToString();
                        employe.LastName = row[10].ToString();

                        //creates instance of employe or manager
                        //if the user dosent have an employe or manager instanced
                        //it assigns an empty set otherwise it assigns the found value

                        if (row[6].ToString() == "")
                            user.ManagerInf = new ManagerInformation();
                        else
                            user.ManagerInf = managerControl.getManager(manager);

                        if (row[5].ToString() == "")
                            user.EmployeInf = new EmployeInformation();
                        else
                            user.EmployeInf = employeControl.getEmploye(employe);

                        users.Add(user);
                    }
                    return users;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                procedure.Dispose();
            }
            return null;
        }

        /// <summary>
        /// gets specific individual through the use of role
        /// </summary>
        /// <param name="role"></param>
        /// <param name="personId"></param>
        /// <returns></returns>
        public User getUserPerson(string role, string personId)
        {
            User user = new User();
            EmployeControl employeControl = new EmployeControl();
            ManagerControl managerControl = new ManagerControl();
            EmployeInformation employe = new EmployeInformation();
            ManagerInformation manager = new ManagerInformation();
            DataTable dt = new DataTable();
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectUserPerson");

            try
            {
                // Both role and personId are parsed from text; if either fails to parse, the
                // exception is rethrown.
                procedure.AddInputParameter("@Role", SqlDbType.Int, Int32.Parse(role));
                procedure.AddInputParameter("@PersonId", SqlDbType.Int, Int32.Parse(personId));

                DataSet dataSet = procedure.Execute();

                if ((dataSet.Tables.Count > 0) && (dataSet.Tables[0].Rows.Count > 0))
                {
                    dt = dataSet.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        user.Id = Int32.Parse(dt.Rows[0][0].ToString());
                        user.EmployeId = dt.Rows[0][5].ToString() == "" ? (int?)null : Int32.Parse(dt.Rows[0][5].ToString());
                        user.ManagerId = dt.Rows[0][6].ToString() == "" ? (int?)null : Int32.Parse(dt.Rows[0][6].ToString());
                        user.Email = dt.Rows[0][3].ToString();
                        user.Password = dt.Rows[0][4].ToString();
                        user.Active = Int32.Parse(dt.Rows[0][7].ToString());
                        user.Role = Int32.Parse(dt.Rows[0][8].ToString());

                        manager.Id = Int32.Parse(dt.Rows[0][2].ToString());
                        manager.Name = dt.Rows[0][11].ToString();

                        employe.Id = Int32.Parse(dt.Rows[0][1].ToString());
                        employe.Name = dt.Rows[0][9].ToString();
                        employe.LastName = dt.Rows[0][10].ToString();

                        //creates instance of employe or manager
                        //if the user dosent have an employe or manager instanced
                        //it assigns an empty set otherwise it assigns the found value

                        if (dt.Rows[0][6].ToString() == "")
                            user.ManagerInf = new ManagerInformation();
                        else
                            user.ManagerInf = managerControl.getManager(manager);

                        if (dt.Rows[0][5].ToString() == "")
                            user.EmployeInf = new EmployeInformation();
                        else
                            user.EmployeInf = employeControl.getEmploye(employe);
                    }
                    // The first row is mapped with the same column layout as getUserById; when no
                    // rows come back, the method returns null.
                    return user;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                procedure.Dispose();
            }
            return null;
        }

        /// <summary>
        ///  changes password of an user
        /// </summary>
        /// <param name="passwordChange"></param>
        /// <returns></returns>
        public string changePassword(PasswordChange passwordChange)
        {
            EmailCreator email = new EmailCreator();
            SMTPConnection smtp = new SMTPConnection();
            User user = new User();
            // This executor receives the id and the new hash; its parameter list is cleared before
            // the two parameters are added.
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectUser");

            try
            {
                // The user is fetched before the update so its email is at hand. If no user is
                // found, getUserById returns null, reading user.Id below throws, and the catch
                // returns that exception's message.
                user = getUserById(passwordChange.Id.ToString());
                // From here on, passwordChange.Password holds the BCrypt hash, not the plain text.
                passwordChange.Password = PasswordHashing(passwordChange.Password);

                procedure.removeAllParameters();
                procedure.AddInputParameter("@Id", SqlDbType.Int, passwordChange.Id);
                procedure.AddInputParameter("@Password", SqlDbType.VarChar, passwordChange.Password);

                // "Success" is returned only when the executor reports "Success", the fetched user
                // matches the requested id, and the email is sent; every other outcome returns an
                // empty string.
                if (procedure.ExecuteNonQuery().Equals("Success"))
                {
                    if (user.Id == passwordChange.Id)
                    {
                        // The email is built from the stored address, the value now in
                        // passwordChange.Password (which is the hash at this point) and the user
                        // id.
                        if (smtp.sendEmail(email.newPasswordEmail(user.Email, passwordChange.Password, user.Id)))
                            return "Success";
                        else
                            return "";
                    }
                    else
                        return "";
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #endregion users

        #region aux

        /// <summary>
        /// Appends the characters of s before its first apostrophe to suma, so suma "12" and s
        /// "34'5" give "1234". If s has no apostrophe, the result is an empty string, not suma.
        /// </summary>
        private string sumaAdd(string suma, string s)
        {
            string number = "";
            foreach (char c in s)
            {
                if (c != '\'')
                    number += c;
                else
                {
                    suma += number;
                    return suma;
                }
            }
            return "";
        }

        /// <summary>
        /// Maps the first row of the login result, where columns 0 to 6 are id, employee id,
        /// manager id, email, hash, active and role; returns null for an empty table.
        /// </summary>
        private User userMapp(DataTable user)
        {
            User usr = new User();

            if (user.Rows.Count != 0)
            {
                usr.Id = Convert.ToInt32(user.Rows[0][0]);
                // An empty string from ToString marks a database NULL and becomes a null id; other
                // values go through Convert.ToInt32.
                usr.EmployeId = user.Rows[0][1].ToString() == "" ? (int?)null : Convert.ToInt32(user.Rows[0][1]);
                usr.ManagerId = user.Rows[0][2].ToString() == "" ? (int?)null : Convert.ToInt32(user.Rows[0][2]);
                usr.Email = user.Rows[0][3].ToString();
                usr.Password = user.Rows[0][4].ToString();
                usr.Active = Convert.ToInt32(user.Rows[0][5]);
                usr.Role = Convert.ToInt32(user.Rows[0][6]);
            }
            else
                return null;
            return usr;
        }

        /// <summary>
        ///  creates password hash
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        private string PasswordHashing(string password)
        {
            // HashPassword makes a new random salt on every call, so the same password gives a
            // different hash each time; stored hashes can only be checked with Verify, as LogIn
            // does.
            string passHashed = BCrypt.Net.BCrypt.HashPassword(password);
            return passHashed;
        }

        #endregion aux
    }
}
