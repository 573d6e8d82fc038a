/*
 * Defines a document record and a pair that names what a document belongs to, and gives both value
 * equality. DocumentItem compares every field and passes its strings through MBConversion.VarToStr
 * first. DocumentTarget compares only target type and target id, and builds its hash from those
 * two values.
 */
using System;
using SYSAVIA.Shared.Core.BusinessLogic;

namespace SYSAVIA.Shared.DocumentManagement.DomainItems
{
    public class DocumentItem
    {
        public Guid? ChangedByUser { get; set; }

        public DateTime? ChangedDate { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public string OriginalFileName { get; set; }

        public Guid? TargetId { get; set; }

        public DocumentTargetType TargetType { get; set; }


        public DocumentItem(Guid id, string name, string originalFileName, DocumentTargetType targetType, Guid? targetId, string note, DateTime? changedDate, Guid? changedByUser)
        {
            Name = name;
            OriginalFileName = originalFileName;
            TargetType = targetType;
            TargetId = targetId;

            Id = id;
            Note = note;
            ChangedDate = changedDate;
            ChangedByUser = changedByUser;
        }



        /// <summary>
        /// Because of the exact-type check, a subclass instance never equals a plain DocumentItem,
        /// even when all fields match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // With no == overload on this class, this is a reference check, so comparing an object
            // with itself returns at once.
            if (this == obj) return true;
            if (obj.GetType() != this.GetType()) return false;
            return this.equals((DocumentItem)obj);
        }

        /// <summary>
        /// Every instance hashes alike, so items that Equals reports as equal always agree here,
        /// even after their settable properties change.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public override string ToString()
        {
            if (this.Name == null)
            {
                return string.Empty;
            }
            return this.Name;
        }

        /// <summary>
        /// The nullable ids and the date are compared with object.Equals, which is true when both
        /// sides are null. A null other gives false.
        /// </summary>
        private bool equals(DocumentItem other)
        {
            if (other != null)
            {
                return this.Id.Equals(other.Id)
                    && MBConversion.VarToStr(this.Name).Equals(MBConversion.VarToStr(other.Name))
                    && MBConversion.VarToStr(this.OriginalFileName).Equals(MBConversion.VarToStr(other.OriginalFileName))
                    && MBConversion.VarToStr(this.Note).Equals(MBConversion.VarToStr(other.Note))
                    && this.TargetType.Equals(other.TargetType)
                    && object.Equals(this.TargetId, other.TargetId)
                    && object.Equals(this.ChangedDate, other.ChangedDate)
                    && object.Equals(this.ChangedByUser, other.ChangedByUser);
            }

            return false;
        }
    }

    public class DocumentTarget
    {
        public Guid? TargetId { get; private set; }

        public DocumentTargetType TargetType { get; private set; }

        public DocumentTarget(DocumentTargetType targetType, Guid? targetId)
        {
            TargetType = targetType;
            TargetId = targetId;
        }

        public override bool Equals(object obj)
        {
            // Unlike in DocumentItem, the as-cast lets a subclass instance equal a DocumentTarget
            // that has the same fields.
            DocumentTarget other = obj as DocumentTarget;
            if (other != null)
            {
                return TargetType.Equals(other.TargetType) && object.Equals(TargetId, other.TargetId);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A null TargetId hashes to 0, so a target without an id hashes like its TargetType
            // alone, and equal targets always hash alike.
            return TargetType.GetHashCode() ^ TargetId.GetHashCode();
        }
    }

}
