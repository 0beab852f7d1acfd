/*
 * Keeps messages, attachments and the user profile in a local SQLite file through one lazily
 * opened async connection. Every public method first awaits Init, so callers need no setup step. A
 * TrackingId of 0 marks a message or attachment the server has not yet accepted, and the Wating
 * queries return exactly those rows.
 */
using RennoRen.Helpers;
using RennoRen.Model;

using SQLite;

namespace RennoRen.Data
{
    public class CitizenDataBase
    {
        /// <summary>
        /// Null until the first Init call, then shared by every method.
        /// </summary>
        SQLiteAsyncConnection Database;

        public CitizenDataBase()
        {

        }

        /// <summary>
        /// Returns at once once the connection exists; otherwise opens it with the path and flags
        /// from DataBaseConstants. CreateTableAsync keeps an existing table, so stored rows survive
        /// later starts.
        /// </summary>
        async Task Init()
        {
            if (Database is not null)
                return;

            Database = new SQLiteAsyncConnection(DataBaseConstants.DatabasePath, DataBaseConstants.Flags);
            await Database.CreateTableAsync<Message>();
            await Database.CreateTableAsync<Attchment>();
            await Database.CreateTableAsync<Profile>();
        }

        public async Task<List<Message>> GetItemsAsync()
        {
            await Init();
            return await Database.Table<Message>().ToListAsync();
        }
        public async Task<Profile> GetProfile()
        {
            await Init();
            return await Database.Table<Profile>().FirstOrDefaultAsync();
        }

        /// <summary>
        /// Messages with TrackingId 0, the ones still lacking a server tracking id.
        /// </summary>
        public async Task<List<Message>> GetWatingItemsAsync()
        {
            await Init();
            return await Database.Table<Message>()
                            .Where(x=>x.TrackingId==0).ToListAsync();
        }


        /// <summary>
        /// Returns null when no message has that Id.
        /// </summary>
        public async Task<Message> GetItemAsync(long id)
        {
            await Init();
            return await Database.Table<Message>()
                            .Where(i => i.Id == id).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Message.Id has no AutoIncrement, so the caller must set a unique Id first; a repeated Id
        /// makes the insert fail on the primary key.
        /// </summary>
        public async Task<int> SaveItemAsync(Message item)
        {
            await Init();
            return await Database.InsertAsync(item);
        }
        /// <summary>
        /// UpdateAsync matches the row by primary key and returns the number of rows changed, 0
        /// when no row has that Id.
        /// </summary>
        public async Task<int> UpdateItemAsync(Message item)
        {
            await Init();
            return await Database.UpdateAsync(item);
        }

        public async Task<int> SaveAttachment(Attchment attchment)
        {
            await Init();
            return await Database.InsertAsync(attchment);
        }
        public async Task<int> UpdateAttachment(Attchment attchment)
        {
            await Init();
            return await Database.UpdateAsync(attchment);
        }

        /// <summary>
        /// Returns attachments not yet taken by the server (TrackingId 0 in their row).
        /// </summary>
        public async Task<List<Attchment>> GetWatingAttachments()
        {
            await Init();
            return await Database.Table<Attchment>().Where(x => x.TrackingId == 0).ToListAsync();
        }

        public async Task<int> SaveProfileAsync(Profile profile)
        {
            await Init();
            // Id 0 means the profile was never saved: the insert gives it a new Id through
            // AutoIncrement, and later saves update that row.
            if (profile.Id == 0)
                return await Database.InsertAsync(profile);
            return await Database.UpdateAsync(profile);
        }

        /// <summary>
        /// Filters on Mid, not on MessageId.
        /// </summary>
        public async Task<List<Attchment>> GetAttachment(long mid) 
        {
            await Init();
            return await Database.Table<Attchment>().Where(x => x.Mid == mid).ToListAsync();
        }


        /// <summary>
        /// Deletes by primary key only; attachment rows with a matching Mid stay.
        /// </summary>
        public async Task<int> DeleteItemAsync(Message item)
        {
            await Init();
            return await Database.DeleteAsync(item);
        }

    }
}
