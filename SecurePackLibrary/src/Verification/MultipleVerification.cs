/*
 * Sorts a set of file paths into detached .p7s signatures and ordinary files, then matches and
 * checks them in Verify. Verify fixes one verification time from the local clock or NTP, and asks
 * NTPTimeNotAvailable handlers whether to go on when NTP fails. It places that time and the custom
 * CA certificates in CertValidation's static settings, then makes two passes over the files while
 * raising ProgressChanged. Files still without signatures and signatures still without files go to
 * UnpairedFilesAppeared handlers for manual pairing, and whatever stays unmatched ends up in
 * UnpairedFiles. The seven-argument constructor takes results that were already computed and does
 * not run Verify.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.IO;


using SecurePack;

using SecureBlackbox;
using SecureBlackbox.Base;
using SecureBlackbox.X509;
using SecureBlackbox.PDF;

namespace SecurePackLibrary.Verification
{
    public class MultipleVerification
    {
        
        /// <summary>
        /// A pairing handler fills genVerificationIndexes with indexes into DetachedVerifications.
        /// This is a struct, but the list is a reference, so adding to it through an array element
        /// or a foreach copy still changes the list that Verify reads.
        /// </summary>
        public struct FileGeneralVerificationPairs
        {
            public FileVerification fileVerification;
            public List<int> genVerificationIndexes;

            public FileGeneralVerificationPairs(FileVerification fileVerification)
            {
                this.fileVerification = fileVerification;
                genVerificationIndexes = new List<int>(1);
            }

        }

        public class MultipleVerificationPairingEventArgs : System.EventArgs
        {
            private FileGeneralVerificationPairs[] fileGeneralVerificationPairs;
            private GeneralVerification[] detachedVerifications;

            

            
            /// <summary>
            /// Creates one pair per file, in the order of files, each with an empty index list, and
            /// keeps the detached array as given. Verify builds that array with ToArray, so index k
            /// here is slot k of its unpaired list.
            /// </summary>
            public MultipleVerificationPairingEventArgs(FileVerification [] files, 
                GeneralVerification [] detachedVerifications)
            {
                this.detachedVerifications = detachedVerifications;
                this.fileGeneralVerificationPairs = new FileGeneralVerificationPairs[files.Length];

                int i = 0;
                foreach (FileVerification file in files)
                {
                    fileGeneralVerificationPairs[i] = new FileGeneralVerificationPairs(files[i]);
                    i++;
                }

            }

            public FileGeneralVerificationPairs [] FileGeneralVerificationPairs 
            {
                get
                {
                    return fileGeneralVerificationPairs;
                }
            }

            public GeneralVerification[] DetachedVerifications
            {
                get
                {
                    return detachedVerifications;
                }
            }

        }

        public class MultipleVerificationProgressEventArgs : MultipleActionProgressEventArgs
        {
            


            public MultipleVerificationProgressEventArgs(string filePath, int fileCount, int fileIndex)
                : base(filePath, fileCount, fileIndex)
            {

            }

        }

        public delegate void MultipleVerificationPairingEventHandler(object sender, MultipleVerificationPairingEventArgs e);

        public event MultipleVerificationPairingEventHandler UnpairedFilesAppeared;

        /// <summary>
        /// Raises UnpairedFilesAppeared synchronously, so the handler's choices in e are complete
        /// when this returns. With no subscriber nothing is paired.
        /// </summary>
        protected void EventUnpairedFilesAppeared(MultipleVerificationPairingEventArgs e)
        {
            if (UnpairedFilesAppeared != null)
            {
                UnpairedFilesAppeared(this, e);
            }

        }

        public delegate void MultipleVerificationProgressEventHandler
                          (object sender, MultipleVerificationProgressEventArgs e);

        public event MultipleVerificationProgressEventHandler ProgressChanged;


        protected void EventProgressChanged(MultipleVerificationProgressEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, e);
            }
        }

        public delegate void BooleanQuestionEventHandler(object sender, BooleanQuestionEventArgs e);

        public event BooleanQuestionEventHandler NTPTimeNotAvailable;

        /// <summary>
        /// A handler sets e.Answer to true to go on without NTP time. If there is no subscriber,
        /// Answer keeps the default of the type, which Verify treats the same as a refusal.
        /// </summary>
        protected void EventNTPTimeNotAvailable(BooleanQuestionEventArgs e)
        {
            if (NTPTimeNotAvailable != null)
            {
                NTPTimeNotAvailable(this, e);
            }
        }

        List<GeneralVerification> unpairedDetachedVerifications;
        List<FileVerification> unpairedFilesVerifications;
        List<FileVerification> filesVerifications;
        List<SavedFile> unpairedFiles;

        protected string userGuid;
        protected DateTime verificationTime;
        protected string description;
        protected TimeType timeType;
        protected TimeConfig timeSettings;

        public MultipleVerification()
        {

        }

        protected MultipleVerification(string userGuid, string description, TimeConfig timeSettings)
        {
            this.userGuid = userGuid;
            this.description = description;
            this.timeSettings = timeSettings;
        }

        public MultipleVerification(string userGuid, string description, DateTime verificationTime,
            TimeType timeType,  TimeConfig timeSettings,
          List<FileVerification> filesVerifications, List<SavedFile> unpairedFiles)
            : this(userGuid, description, timeSettings)
        {
            this.timeType = timeType;
            this.verificationTime = verificationTime;

            this.filesVerifications = filesVerifications;
            this.unpairedFiles = unpairedFiles;

        }

         /// <summary>
         /// A path whose extension is .p7s in any letter case becomes a detached verification only
         /// if CreateDetachedInstance returns non-null. Otherwise, like every other path, it
         /// becomes a FileVerification.
         /// </summary>
         public MultipleVerification(string userGuid, string description, string[] filePaths, 
            TimeConfig timeSettings)
            : this(userGuid, description, timeSettings)
        {
                      
            unpairedDetachedVerifications = new List<GeneralVerification>();

            filesVerifications = new List<FileVerification>();
            unpairedFilesVerifications = new List<FileVerification>();

            foreach (string path in filePaths)
            {
                if (Path.GetExtension(path).ToLower() == ".p7s")
                {
                    GeneralVerification signatureVerification = 
                        GeneralVerification.CreateDetachedInstance(path);

                    if (signatureVerification != null)
                    {
                        unpairedDetachedVerifications.Add(signatureVerification);
                        continue;
                    }

                }
                filesVerifications.Add(new FileVerification(path));

            }

        }

        public bool Verify(SBX509.TElX509Certificate[] customCACerts)
        {
            //verify time
            switch (timeSettings.TimeType)
            {
                case TimeType.LocalMachine:
                    // Stored in UTC so that VerificationLocalTime can convert it back.
                    verificationTime = DateTime.Now.ToUniversalTime();
                    timeType = TimeType.LocalMachine;
                    break;

                case TimeType.NTP:
                default:
                    // On failure timeType is the zero value of TimeType, and verificationTime
                    // holds whatever the NTP call wrote to its out parameter.
                    timeType = NTPClient.GetDateTimeUTC(out verificationTime, timeSettings.NTPserverHostAddr) ? TimeType.NTP : 0;

                    if (timeType == 0)
                    {
                        //response on NTP unavailability
                        BooleanQuestionEventArgs e = new BooleanQuestionEventArgs();
                        EventNTPTimeNotAvailable(e);
                        if (!e.Answer)
                        {
                            return false;

                        }
                    }

                    break;
            }

            // These are static settings shared by every certificate check. They must be set before
            // the passes below, and they stay set after this call.
            CertValidation.DateTimeNow = verificationTime;
            CertValidation.ClearQuaifiedRootCertStorage();
            CertValidation.CustomRootCerts = customCACerts;

            //verify signatures
            for (int run = 0; run < 2; run++)
            {
                for (int i = 0; i < filesVerifications.Count; i++)
                {

                    // Progress counts both passes as one range. For example, with 3 files, run 1
                    // and i = 0 report index 3 of 6.
                    EventProgressChanged(new MultipleVerificationProgressEventArgs(filesVerifications[i].FileName,
                        filesVerifications.Count * 2, i + run * filesVerifications.Count));

                    filesVerifications[i].VerifyDetached(unpairedDetachedVerifications, run > 0);

                    //exclude unpaired files
                    if (run > 0 && !filesVerifications[i].Verify() &&
                        filesVerifications[i].GeneralVerifications.Count == 0)
                    {
                        unpairedFilesVerifications.Add(filesVerifications[i]);
                        // The post-decrement makes the loop revisit index i, which now holds the
                        // next file after the removal.
                        filesVerifications.RemoveAt(i--);
                    }

                }

            }

     
            
            //if any unpaired files appeared, give an opportunity to manually pair them
            if (unpairedDetachedVerifications.Count > 0)
            {

                if (filesVerifications.Count > 0 || unpairedFilesVerifications.Count > 0)
                {
                    // Verified files come first, then unsigned ones, so a handler sees every
                    // candidate in one array.
                    FileVerification[] filesVers = new FileVerification[filesVerifications.Count + unpairedFilesVerifications.Count];

                    for (int i = 0; i < filesVerifications.Count; i++)
                    {
                        filesVers[i] = filesVerifications[i];
                    }

                    for (int j = 0; j < unpairedFilesVerifications.Count; j++)
                    {
                        filesVers[j + filesVerifications.Count] = unpairedFilesVerifications[j];
                    }

                    MultipleVerificationPairingEventArgs e =
                        new MultipleVerificationPairingEventArgs(filesVers, unpairedDetachedVerifications.ToArray());

                    EventUnpairedFilesAppeared(e);

                    //if presented in answer, pair files and general verifications

                    foreach (FileGeneralVerificationPairs ptr in e.FileGeneralVerificationPairs)
                    {

                        if (ptr.genVerificationIndexes.Count > 0)
                        {
                            for (int j = 0; j < ptr.genVerificationIndexes.Count; j++)
                            {
                                // A signature the user chose is attached to the file and marked
                                // with SetInvalidDigest, because its digest was not matched
                                // automatically. Its slot is then set to null, not removed, so the
                                // other indexes stay valid and it is not listed later as unpaired.
                                // If two files pick the same index, the second read gets null.
                                ptr.fileVerification.GeneralVerifications.Add(unpairedDetachedVerifications[ptr.genVerificationIndexes[j]]);
                                unpairedDetachedVerifications[ptr.genVerificationIndexes[j]].SetInvalidDigest();
                                unpairedDetachedVerifications[ptr.genVerificationIndexes[j]] = null;
                            }

                            // A previously unsigned file that received a signature is moved back
                            // to the verified list. For a file that was already verified, IndexOf
                            // returns -1 and nothing moves.
                            int index = unpairedFilesVerifications.IndexOf(ptr.fileVerification);
                            if(index > -1)
                            {
                                unpairedFilesVerifications.RemoveAt(index);
                                filesVerifications.Add(ptr.fileVerification);
                            }

                        }

                    }
                }
            }

            //fill unpaired elements
            unpairedFiles = new List<SavedFile>(unpairedFilesVerifications.Count + unpairedDetachedVerifications.Count);

            //unsigned files
            foreach (SavedFile file in unpairedFilesVerifications)
            {
                unpairedFiles.Add(file);
            }
            //unpaired detached signature files
            foreach (SavedFile file in unpairedDetachedVerifications)
            {
                if (file != null)
                {
                    unpairedFiles.Add(file);
                }

            }
            // The working lists are dropped once their contents have been moved into UnpairedFiles
            // and FilesVerifications.
            unpairedDetachedVerifications = null;
            unpairedFilesVerifications = null;
        
            //get properties from certificates which were not loaded before
            //e.g. file-related general verifications

            foreach (FileVerification fileVer in filesVerifications)
            {
                foreach (GeneralVerification generalVer in fileVer.GeneralVerifications)
                {
                    generalVer.AdditionallySetProperties();
                }
            } 
            
            // False is returned only when NTP fails and the handler declines to continue. In that
            // case the signatures are not checked and CertValidation is left unchanged.
            return true;
        }



        //GET methods
        public string UserGuid
        {
            get
            {
                return userGuid;
            }
        }

        public DateTime VerificationTime
        {
            get
            {
                return verificationTime;
            }

        }

        /// <summary>
        /// This converts the stored time to local time. It is exact when verificationTime is marked
        /// as UTC, as the local-machine branch of Verify sets it.
        /// </summary>
        public DateTime VerificationLocalTime
        {
            get
            {
                return verificationTime.ToLocalTime();
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public TimeType TimeType
        {
            get
            {
                return timeType;
            }
        }

        public List<FileVerification> FilesVerifications
        {
            get
            {
                return filesVerifications;
            }
        }

        /// <summary>
        /// This is null until Verify runs or the results constructor supplies it.
        /// </summary>
        public List<SavedFile> UnpairedFiles
        {
            get
            {
                return unpairedFiles;
            }
        }
    }
}
