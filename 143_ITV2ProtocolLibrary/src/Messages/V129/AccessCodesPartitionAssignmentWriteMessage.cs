/*
 * Encodes an access-code partition-assignment write into one of three payload layouts, chosen in
 * FillCommandAndCommandData from UserCodeCount and the Partitions array. When UserCodeCount is not
 * greater than 1, one partition mask follows the header. For several users, the value 33 in
 * Partitions works as a separator: getPartitionList splits the array into per-user groups, and
 * PopulateCommandForGroupPartition writes one mask slot per user. Without a 33,
 * PopulateCommandForDefaultPartition repeats one mask for every user. Both writers re-read
 * UserCodeCount and UserCodeStartIndex from the dictionary and rebuild the same header layout as
 * the single-user path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// AccessCodesPartitionAssignmentWrite Message.
    /// </summary>
    public class AccessCodesPartitionAssignmentWriteMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Null when Parameter was set to something other than a Dictionary&lt;string, object&gt;;
        /// FillCommandAndCommandData then throws on the first lookup.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;
        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }

        public override object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                _dictionaryParameter = value as Dictionary<string, object>;
            }

        }
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x07, 0x48 };

            var dictionary = _dictionaryParameter;
            // UserCodeCount and UserCodeStartIndex must be boxed ints and Partitions must be an
            // int[], or the casts throw.
            int userCodeCount = (int)dictionary["UserCodeCount"];
            var userStartIndex = (int)dictionary["UserCodeStartIndex"];
            int[] itemToRemove = (int[])dictionary["Partitions"]; /* Here removing Remote Key User Partition Id 33, 
                                                                     as it should not be assigned */

         
            //Make a copy of Partitions (excluding remote key partition)
            List<int> modifiedPartitions = new List<int>();
            // Stays -1 for single-user writes or when no 33 is present. A value other than -1 is
            // what later steers multi-user writes to the per-group layout.
            int foundindex = -1;
            int Remote_PARTITION = 33;


            // The separator is only looked for when several users are written; for a single user,
            // a 33 in Partitions stays in the list and is encoded into the mask.
            if (userCodeCount > 1)
            {
                foundindex = Array.FindIndex(itemToRemove, x => x == Remote_PARTITION);

                if (foundindex != -1)
                {
                    if (itemToRemove.Length != 0)
                    {
                        int REMOTE_PARTITION = 0x21;

                        // 0x21 is the same value as 33, so every separator is removed and the
                        // groups are merged into one list. For example, {1,2,33,3} becomes
                        // {1,2,3}.
                        modifiedPartitions = itemToRemove.Where(item => item != REMOTE_PARTITION).ToList();

                        itemToRemove = modifiedPartitions.ToArray();
                    }
                }
            }

            // This mask is what the single-user branch sends; the multi-user writers build their
            // own masks from the lists passed to them.
            byte[] partitionbytes = MessageHelper.BitMaskArrayFromIntegerArray(itemToRemove);
            int index = 0;
            if (userCodeCount > 1)
            {
                //To get the populated group wise partitons, if we get the partition as empty means return the empty group partitions
                // we need to populate according to the GROUP

                if (foundindex != -1 && modifiedPartitions.Count > 0)
                {
                    // Partitions contain Remote Key User Partition Id 33
                    List<List<int>> userGroupWisePartitions = getPartitionList();

                    if (userGroupWisePartitions != null && userGroupWisePartitions.Count > 0)
                    {
                        // generate user id's group assigned partition mask
                        var UserGroupID = new List<int>();

                        // Builds consecutive user numbers from the start index; the i > 1 test
                        // keeps the first equal to the start. For example, start 10 with count 3
                        // gives 10, 11, 12.
                        var UserCodeIDTmp = userStartIndex;

                        for (int i = 1; i <= userCodeCount; i++)
                        {
                            if (i > 1)
                            {
                                UserCodeIDTmp = UserCodeIDTmp + 1;
                            }
                            UserGroupID.Add(UserCodeIDTmp);
                        }

                          Dictionary<int, List<int>> usercodePartitionMap = new Dictionary<int, List<int>>(); // Key will have userid and value will have list of partitions

                        // Groups are paired with users by position only when there is exactly one
                        // group per user. For example, {1,2,33,3,4} with two users maps the first
                        // user to {1,2} and the second to {3,4}.
                        if (userCodeCount == userGroupWisePartitions.Count && userCodeCount == UserGroupID.Count)
                        {
                            for (int i = 0; i < UserGroupID.Count; i++)
                            {
                                //entire user id ----list of all partitionintegers separate by group
                                usercodePartitionMap.Add(UserGroupID[i], userGroupWisePartitions[i]);
                            }
                        }

                        // The map can only reach UserCodeCount entries through the pairing above,
                        // since the consecutive user numbers never collide as keys.
                        if (usercodePartitionMap.Count == userCodeCount && userCodeCount == UserGroupID.Count)
                        {
                            Trace.TraceInformation("AccessCodesPartitionAssignmentWriteMessage  FillCommandAndCommandData GROUP userCodeCount -1A = " + userCodeCount.ToString());
                            // The merged list is passed so the writer sizes every user's slot from
                            // the mask of all partitions together.
                            PopulateCommandForGroupPartition(dictionary, usercodePartitionMap, modifiedPartitions); ;
                            return;
                        }
                    }
                }
                else
                {
                    Trace.TraceInformation("AccessCodesPartitionAssignmentWriteMessage  FillCommandAndCommandData DEFAULT userCodeCount -1A = " + userCodeCount.ToString());
                    // Reached for multi-user writes with no 33, or when every entry was 33. In the
                    // latter case itemToRemove is now empty and the mask is built from an empty
                    // list.
                    PopulateCommandForDefaultPartition(dictionary, itemToRemove.ToList());

                    return;
                }
            }
            else //single user
            {
                Trace.TraceInformation("AccessCodesPartitionAssignmentWriteMessage  FillCommandAndCommandData  SINGLEUSER USERcodeCount = ", userCodeCount.ToString());

                var userIndex = Helper.Helper.VariableBytesFromNumericValue(userStartIndex);
                var userCount = Helper.Helper.VariableBytesFromNumericValue(userCodeCount);
                var partitionBitMaskLengthPerUsers = (int)dictionary["PartitionBitMaskLengthPerUsers"];
                // Single-user layout: start-index bytes, count bytes, one byte holding the mask
                // length, then the mask.
                CommandData = new byte[userIndex.Length + userCount.Length + 1 + partitionbytes.Length];

                Array.ConstrainedCopy(userIndex, 0, CommandData, index, userIndex.Length);

                index = index + userIndex.Length;
                Array.ConstrainedCopy(userCount, 0, CommandData, index, userCount.Length);

                index = index + userCount.Length;

                // The cast keeps only the low 8 bits of the mask length.
                CommandData[index] = (byte)(partitionbytes.Length);
                index += 1;

                Array.ConstrainedCopy(partitionbytes, 0, CommandData, index, partitionbytes.Length);
            }
        }

        /// <summary>
        /// Each user's mask takes a slot as long as the mask built from the combined list, which
        /// sizes the buffer; a shorter user mask is padded with zero bytes inside its own slot.
        /// </summary>
        private void PopulateCommandForGroupPartition(Dictionary<string, object> dictionary, Dictionary<int, List<int>> userPartitionmap, List<int> grouppartitions)
        {
            Trace.TraceInformation("AccessCodesPartitionAssignmentWriteMessage  PopulateCommandForGroupPartition enter");
            int userCodeCount = (int)dictionary["UserCodeCount"];
            var userStartIndex = (int)dictionary["UserCodeStartIndex"];
            var userIndex = Helper.Helper.VariableBytesFromNumericValue(userStartIndex);
            var userCount = Helper.Helper.VariableBytesFromNumericValue(userCodeCount);
            var partitionBitMaskLengthPerUsers = (int)dictionary["PartitionBitMaskLengthPerUsers"];
            // The merged list's mask length, not any one user's mask length, is the slot width for
            // every user.
            var partitionbytes = MessageHelper.BitMaskArrayFromIntegerArray(grouppartitions.ToArray());


            int index = 0;

            // The new array starts zero-filled, so when a user's own mask is shorter than the
            // slot, the rest of that slot stays zero.
            CommandData = new byte[userIndex.Length + userCount.Length + 1 + partitionbytes.Length * userCodeCount];

            Array.ConstrainedCopy(userIndex, 0, CommandData, index, userIndex.Length);
            index = index + userIndex.Length;
            Array.ConstrainedCopy(userCount, 0, CommandData, index, userCount.Length);
            index = index + userCount.Length;
            CommandData[index] = (byte)(partitionbytes.Length);
            index += 1;

            var tempUserStartIndex = userStartIndex;
            // Looks users up by consecutive numbers from the start index. When called from
            // FillCommandAndCommandData, the map holds every one of those numbers, so each lookup
            // succeeds and each slot is filled in order.
            for (int NoOfUsers = 0; NoOfUsers < userCodeCount; NoOfUsers++)
            {
                var check_partitions = new List<int>();

                if (userPartitionmap.TryGetValue(tempUserStartIndex, out check_partitions))
                {
                    // for each user populate group  wise partitions
                    var userPartitionMask = MessageHelper.BitMaskArrayFromIntegerArray(check_partitions.ToArray());
                    Array.ConstrainedCopy(userPartitionMask, 0, CommandData, index, userPartitionMask.Length);
                    // The write position advances by the full slot width rather than by the user
                    // mask's own length, so each user's mask starts at a fixed slot boundary.
                    index = index + partitionbytes.Length;
                    tempUserStartIndex = tempUserStartIndex + 1;
                }
            }
        }

        /// <summary>
        /// Writes the same mask once per user. For example, three users with a 2-byte mask put six
        /// mask bytes after the header.
        /// </summary>
        private void PopulateCommandForDefaultPartition(Dictionary<string, object> dictionary, List<int> grouppartition)
        {
            Trace.TraceInformation("AccessCodesPartitionAssignmentWriteMessage  PopulateCommandForDefaultPartition enter");
            int userCodeCount = (int)dictionary["UserCodeCount"];
            var userStartIndex = (int)dictionary["UserCodeStartIndex"];
            var userIndex = Helper.Helper.VariableBytesFromNumericValue(userStartIndex);
            var userCount = Helper.Helper.VariableBytesFromNumericValue(userCodeCount);
            var partitionBitMaskLengthPerUsers = (int)dictionary["PartitionBitMaskLengthPerUsers"];
            var partitionbytes = MessageHelper.BitMaskArrayFromIntegerArray(grouppartition.ToArray());


            int index = 0;

            // Buffer size is header plus mask length times user count, which matches exactly what
            // the loop below copies.
            CommandData = new byte[userIndex.Length + userCount.Length + 1 + partitionbytes.Length * userCodeCount];

            Array.ConstrainedCopy(userIndex, 0, CommandData, index, userIndex.Length);

            index = index + userIndex.Length;
            Array.ConstrainedCopy(userCount, 0, CommandData, index, userCount.Length);

            index = index + userCount.Length;

            CommandData[index] = (byte)(partitionbytes.Length);
            index += 1;

            for (int i = 0; i < userCodeCount; i++)
            {
                Array.ConstrainedCopy(partitionbytes, 0, CommandData, index, partitionbytes.Length);
                index = index + partitionbytes.Length;
            }
        }

        /// <summary>
        /// Splits Partitions at each 33 and drops the separators. For example, {1,33,2,33} gives
        /// {1},{2}, because a trailing separator leaves an empty remainder that is not added. A
        /// leading or doubled 33 adds an empty group: {33,1} gives {},{1}.
        /// </summary>
        private List<List<int>> getPartitionList()
        {
            int partitionSeperator = 33;
            List<List<int>> partitionGroups = new List<List<int>>();
            List<int> partitionList = new List<int>() { };

            foreach (int item in (int[])_dictionaryParameter["Partitions"])
            {
                if (item == partitionSeperator)
                {
                    // A copy is stored before Clear, so the saved group is not emptied when the
                    // working list is reused.
                    partitionGroups.Add(new List<int>(partitionList));
                    partitionList.Clear();
                }
                else
                {
                    partitionList.Add(item);
                }
            }

            // The final group has no closing 33, so it is added here if it holds anything.
            if (partitionList.Count > 0)
                partitionGroups.Add(partitionList);

            return partitionGroups;
        }
    }
}
